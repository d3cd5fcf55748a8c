/*
 * Melee enemy that chases the player with a NavMeshAgent and attacks once in range. EnemyStart
 * must run before the first active-game Update, since it sets up the agent and animation the other
 * methods use. Within stopping distance the enemy loops through Invoke: Attack damages the player,
 * then AimOnTarget idles and schedules the next Attack 3 to 5 seconds later. A shot anywhere stops
 * that loop, plays the hit animation and, once that ends, EnemyDie reports the kill and destroys
 * the object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.AI;

public class MyEnemy : MonoBehaviour
{
    float agentStoppingDistance = 5f;
    float _enemyHealth = 100f;
    private NavMeshAgent agent;
    private Animation enemyAnim;
    private Transform _player;
    private bool isDieCounted, isStartsAtacking;
    InGameController _refInGameController;

    void Start()
    {
        _player = GameObject.FindGameObjectWithTag("Player").transform;

        _refInGameController = FindObjectOfType<InGameController>();
    }

    // Update is called once per frame
    void Update()
    {
        if (GameConstants.isGameStarts && !GameConstants.isGamePaused && !GameConstants.isGameOver && !GameConstants.isGameCompleted)
        {
            this.transform.LookAt(_player.position);

            // The agent's own stoppingDistance equals this threshold, so it halts about where the
            // attack loop takes over.
            if (Vector3.Distance(this.transform.position, _player.position) > agentStoppingDistance)
            {
                agent.SetDestination(_player.position);
            }
            else
            {
                agent.Stop();
                // isStartsAtacking is never reset, so this starts the attack loop only once; after
                // that the Invoke chain keeps it going.
                if (!isStartsAtacking)
                {
                    isStartsAtacking = true;

                    Attack();
                }
            }
        }
    }

    public void EnemyStart()
    {
        agent = GetComponent<NavMeshAgent>();
        agent.stoppingDistance = agentStoppingDistance;

        enemyAnim = this.gameObject.GetComponent<Animation>();
        if (enemyAnim != null)
        {
            enemyAnim.Play("run");
            enemyAnim.wrapMode = WrapMode.Loop;
        }

        StartMovement();
    }

    void StartMovement()
    {
        agent.speed = 2f;
        agent.enabled = true;
    }

    void Attack()
    {
        if (GameConstants.isGameStarts && !GameConstants.isGamePaused && !GameConstants.isGameOver && !GameConstants.isGameCompleted)
        {
            if (enemyAnim != null)
            {
                enemyAnim.CrossFade("hornAttack1");
                enemyAnim.wrapMode = WrapMode.Once;

                if (_refInGameController != null)
                {
                    _refInGameController.DamageToPlayer();
                }
            }

            float duration = enemyAnim.clip.length;

            CancelInvoke("AimOnTarget");
            Invoke("AimOnTarget", duration);
        }
    }

    void AimOnTarget()
    {
        if (GameConstants.isGameStarts && !GameConstants.isGamePaused && !GameConstants.isGameOver && !GameConstants.isGameCompleted)
        {
            if (enemyAnim != null)
            {
                enemyAnim.CrossFade("idle1");
                enemyAnim.wrapMode = WrapMode.Once;
            }
            CancelInvoke("Attack");
            Invoke("Attack", Random.Range(3.0f, 5.0f));
        }
    }

    public void GetShootOnParts()
    {
        ResetInvokesAndAnim();
    }

    public void GetHeadShot()
    {
        ResetInvokesAndAnim();
    }

    void ResetInvokesAndAnim()
    {
        // The flag keeps a second hit, such as a body shot followed by a head shot, from
        // restarting the death timer or counting the kill twice.
        if (isDieCounted)
        {
            return;
        }

        isDieCounted = true;

        agent.speed = 0f;
        agent.Stop();

        CancelInvoke("AimOnTarget");
        CancelInvoke("Attack");

        enemyAnim.CrossFade("getHit");

        CancelInvoke("EnemyDie");
        Invoke("EnemyDie", enemyAnim.clip.length);
    }

    void EnemyDie()
    {
        _enemyHealth = 0f;
        if (_refInGameController != null)
        {
            _refInGameController.EnemyKilledCounter();
        }

        enemyAnim.CrossFade("death");
        Destroy(gameObject, (enemyAnim.clip.length + 1));
    }
}
