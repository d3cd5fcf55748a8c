using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs the round in the GamePlay scene: starts it with the first wave, takes each attack off the
/// player's health, counts the kills, brings the next wave when one is cleared, and ends the
/// round on a loss or a win.
/// </summary>
public class InGameController : MonoBehaviour
{
    public Slider _playerHealth;
    public GameObject _gameOverPanel;
    public GameObject _missionSuccessPanel;
    private EnemyCount _refEnemyCount;
    private SoundManager _soundManager;
    // Health lost to one attack of any enemy.
    private const float damagePerAttack = 5f;
    private float playerHealth = 100;
    private int enemyKilled;

    void Start()
    {
        _soundManager = FindObjectOfType<SoundManager>();
        _refEnemyCount = FindObjectOfType<EnemyCount>();

        GameConstants.isGameStarts = true;
        _refEnemyCount.StartGame();
    }

    void Update()
    {
        _playerHealth.value = playerHealth;
    }

    public void DamageToPlayer()
    {
        playerHealth = playerHealth - damagePerAttack;

        Debug.Log("PlayerHealth" + playerHealth);

        if (playerHealth <= 0)
        {
            playerHealth = 0;
            GameConstants.isGameOver = true;

            if (_soundManager != null)
            {
                _soundManager.PlayerDie();
                _soundManager.GameOver();
            }
            _gameOverPanel.SetActive(true);
        }
    }

    /// <summary>
    /// The mission is complete when the kills reach the total; otherwise, once every enemy spawned
    /// so far is dead, the next wave comes.
    /// </summary>
    public void EnemyKilledCounter()
    {
        enemyKilled++;

        Debug.Log("EnemyKilled" + enemyKilled);

        if (enemyKilled >= _refEnemyCount.enemyCount)
        {
            GameConstants.isGameCompleted = true;

            if (_soundManager != null)
            {
                _soundManager.GameCompleted();
            }
            _missionSuccessPanel.SetActive(true);
        }
        else if (enemyKilled == _refEnemyCount.enemyGenerated)
        {
            _refEnemyCount.GenerateEnemies();
        }
    }
}
