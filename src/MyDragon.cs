/*
 * Drives one dragon enemy. Once the round is running, it turns to face the player each frame. It
 * also starts a repeating loop: Attack damages the player, and AimOnTarget schedules the next
 * Attack 5 to 10 seconds later. Each hit passed in through DragonDamageManager removes 50 of its
 * 100 health. The first hit sets the hit animation flag and re-aims after one second, and the
 * second kills it. Death stops the loop, lets the dragon fall with gravity, and two seconds later
 * reports the kill to InGameController and destroys the object after a further delay.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class MyDragon : MonoBehaviour
{
    private Animation enemyAnim;
    private Transform _player;
    public Slider _sldrenemyHealth;
    private bool isDieCounted;
    private bool isStartsAtacking;
    private InGameController _refInGameController;
    public GameObject particleFlame;
    private float stoppingDistance = 5f;
    private Animator _animator;
    private SoundManager _soundManager;
    private BoxCollider _col;

    private float enemyHealth = 100;

    void Start()
    {
        _col = gameObject.GetComponent<BoxCollider>();
        // The collider stays off while the dragon is alive and is switched on at death, together
        // with gravity.
        _col.enabled = false;

        _animator = gameObject.GetComponent<Animator>();

        _soundManager = FindObjectOfType<SoundManager>();
        _player = GameObject.FindGameObjectWithTag("Player").transform;

        _refInGameController = FindObjectOfType<InGameController>();

        enemyAnim = gameObject.GetComponent<Animation>();
    }

    void Update()
    {
        _sldrenemyHealth.value = enemyHealth;

        if (GameConstants.isGameStarts && !GameConstants.isGamePaused && !GameConstants.isGameOver && !GameConstants.isGameCompleted && !isDieCounted)
        {
            transform.LookAt(_player.position);

            if (!isStartsAtacking)
            {
                // This flag is set once and never cleared here, so Update starts the attack loop a
                // single time, and Invoke keeps the loop going after that.
                isStartsAtacking = true;
                Attack();
            }
        }
    }

    public void EnemyStart()
    {
        enemyAnim = gameObject.GetComponent<Animation>();

        if (enemyAnim != null)
        {
        }

        StartMovement();
    }

    void StartMovement()
    {
    }
    void Attack()
    {
        if (GameConstants.isGameStarts && !GameConstants.isGamePaused && !GameConstants.isGameOver && !GameConstants.isGameCompleted)
        {
            if (_soundManager != null)
            {
                _soundManager.EnemyAttack();
            }

            if (_animator != null)
            {
                _animator.SetTrigger("New_Trigger");

                if (_refInGameController != null)
                {
                    _refInGameController.DamageToPlayer();
                }
                if (particleFlame != null)
                {
                    particleFlame.SetActive(true);
                }
            }

            // The delay is the count of clips playing on animator layer 0, used as seconds, so one
            // clip gives a one-second wait before AimOnTarget.
            float time = _animator.GetCurrentAnimatorClipInfo(0).Length;

            // Cancelling first leaves exactly one pending AimOnTarget after the Invoke below.
            CancelInvoke("AimOnTarget");
            Invoke("AimOnTarget", time);

            Debug.Log("TargetDetect");
        }
    }
    void AimOnTarget()
    {
        if (GameConstants.isGameStarts && !GameConstants.isGamePaused && !GameConstants.isGameOver && !GameConstants.isGameCompleted)
        {
            CancelInvoke("Attack");
            Invoke("Attack", UnityEngine.Random.Range(5.0f, 10.0f));
            if (_animator != null)
            { }
        }
    }

    public void GetShootOnParts()
    {
        Debug.Log("jutt");
        ResetInvokesAndAnim();
    }
    void ResetHit()
    {
        _animator.SetBool("IsHit", false);
        AimOnTarget();
    }
    public void GetHeadShot()
    {
        ResetInvokesAndAnim();
    }

    void ResetInvokesAndAnim()
    {
        if (GameConstants.isGameStarts && !GameConstants.isGamePaused && !GameConstants.isGameOver && !GameConstants.isGameCompleted)
        {
            // Hits after death return here, so EnemyDie is scheduled only once.
            if (isDieCounted)
            {
                return;
            }

            // Worked example: 100 becomes 50 on the first hit, which takes the else branch, and 0
            // on the second hit, which kills.
            enemyHealth = enemyHealth - 50.0f;

            Debug.Log("EnemyHealth" + enemyHealth);

            if (enemyHealth <= 0.0f)
            {
                enemyHealth = 0f;

                if (_soundManager != null)
                {
                    _soundManager.EnemyDie();
                }

                _sldrenemyHealth.gameObject.SetActive(false);
                isDieCounted = true;

                CancelInvoke("AimOnTarget");
                CancelInvoke("Attack");

                if (_animator != null)
                {
                    _animator.SetBool("IsDead", true);
                    gameObject.GetComponent<Rigidbody>().useGravity = true;
                    _col.enabled = true;
                }

                Invoke("EnemyDie", 2.0f);

            }

            else
            {
                if (_animator != null)
                {
                    _animator.SetBool("IsHitTrigger", true);
                    CancelInvoke("AimOnTarget");
                    Invoke("AimOnTarget", 1.0f);
                }
            }
        }
    }

    public void EnemyDie()
    {

        if (_refInGameController != null)
        {
            _refInGameController.EnemyKilledCounter();
        }
        // The destroy delay in seconds is the number of clips on layer 0 at this moment.
        Destroy(gameObject, _animator.GetCurrentAnimatorClipInfo(0).Length);
    }

}
