/*
 * Sets up a level's enemy spawning from the saved mode and level. Awake picks how many enemies
 * spawn per wave and in total, and moves the player to that level's start point. StartGame then
 * calls GenerateEnemies after one second. Each call spawns one wave of random prefabs at the
 * selected level's spawn points, as long as fewer than the total have been spawned. Each spawned
 * enemy is activated, tagged and sent EnemyStart, which MyDragon handles.
 */
using UnityEngine;

public class EnemyCount : MonoBehaviour 
{
    /// <summary>
    /// Spawn points per level. A wave reads entries 1 to waveLength, so each array needs waveLength
    /// + 1 entries, and entry 0 is never used.
    /// </summary>
    [SerializeField] Transform[] level_1;
	[SerializeField] Transform[] level_2;
	[SerializeField] Transform[] level_3;
	[SerializeField] Transform[] level_4;
	[SerializeField] Transform[] level_5;
	[SerializeField] Transform[] level_6;
	[SerializeField] Transform[] level_7;
	[SerializeField] Transform[] level_8;
	[SerializeField] Transform[] level_9;
	[SerializeField] Transform[] level_10;
	[SerializeField] Transform[] level_11;
	[SerializeField] Transform[] level_12;
	[SerializeField] Transform[] level_13;
	[SerializeField] Transform[] level_14;
	[SerializeField] Transform[] level_15;
	[SerializeField] Transform _player;
    /// <summary>
    /// Indexed directly by level number, so level N reads entry N.
    /// </summary>
    [SerializeField] Transform[] _playerPos;
    /// <summary>
    /// Prefabs to spawn, and each spawn picks one of them at random with equal odds.
    /// </summary>
    public GameObject[] _enemy;
    
	/// <summary>
	/// Total enemies per level for mode 0, indexed by level at 3 per level. Level 4 needs 12, which
	/// at 3 per wave is 4 waves.
	/// </summary>
	int[] mission_1 = new int[16] { 0, 3, 6, 9, 12,15,18,21,24,27,30,33,36,39,42,45 };
	/// <summary>
	/// Mode 1 reads only entry 1, which gives 1000 enemies for every level.
	/// </summary>
	int[] mission_2 = new int[2]  { 0, 1000 };
	/// <summary>
	/// Mode 2 totals, at 5 per level. Level 4 needs 20, which at 5 per wave is again 4 waves, so in
	/// both modes level N takes N waves.
	/// </summary>
	int[] mission_3 = new int[16] { 0, 5, 10,15,20,25,30,35,40,45,50,55,60,65,70,75 };
	
	/// <summary>
	/// Number of enemies spawned by one GenerateEnemies call.
	/// </summary>
	[HideInInspector] public int waveLength;
	[HideInInspector] public int enemyCount;
	/// <summary>
	/// Running count of spawned enemies, compared with enemyCount before each wave.
	/// </summary>
	[HideInInspector] public int enemyGenerated;
	private int _selectedLevel;

	void Awake()
	{
		Debug.Log ("SelectedLevel:" +GameConstants.LevelSelected);
		Debug.Log ("ModeSelected:" +GameConstants.ModeSelected);

		// Read once here; LevelSelected and ModeSelected come from PlayerPrefs through
		// GameConstants.
		_selectedLevel  = GameConstants.LevelSelected;
		waveLength         = 0;
		enemyCount         = 0;
		enemyGenerated     = 0;

		// With any mode other than 0, 1 or 2 both values stay 0, so GenerateEnemies never spawns.
		if(GameConstants.ModeSelected == 0)
		{
			waveLength = 3;
			enemyCount = mission_1[_selectedLevel];
		}
		else if(GameConstants.ModeSelected == 1)
		{
			waveLength = 5;
			enemyCount = mission_2[1];
		}
		else if(GameConstants.ModeSelected == 2)
		{
			waveLength = 5;
			enemyCount = mission_3[_selectedLevel];
		}

        // This is done in Awake so the player is placed before any Start method in the scene runs.
        _player.position = _playerPos[_selectedLevel].position;
        _player.rotation = _playerPos[_selectedLevel].rotation;
	}

	void Start () 
	{
	}
	
	void Update () 
	{

	}

	public void StartGame()
	{
		// Spawns just the first wave; GenerateEnemies is public and spawns one further wave per
		// call.
		Invoke ("GenerateEnemies",1.0f);
	}
    public void GenerateEnemies()
    {
        // The total is checked once per call, not per enemy, so a whole wave always spawns. With
        // the totals above each wave ends exactly on a multiple: for mode 0 level 2 the count goes
        // 0, then 3, then 6, and no wave follows.
        if (enemyGenerated < enemyCount)
        {
            // Only levels 1 to 15 have a branch, so any other level spawns nothing even though the
            // check passed.
            if (_selectedLevel == 1)
            {
                // Starts at 1, matching the unused entry 0 of each spawn array. For mode 0 this
                // reads entries 1, 2 and 3.
                for (int i = 1; i <= waveLength; i++)
                {
                    // Integer Random.Range excludes its upper bound, giving an index from 0 to
                    // _enemy.Length - 1.
                    int randomEnemy = Random.Range(0, _enemy.Length);
                    GameObject _spawnedEnemy = Instantiate(_enemy[randomEnemy],  level_1[i].position,level_1[i].rotation) as GameObject;
                    EnemyStartMoving(_spawnedEnemy);
                    enemyGenerated++;
                }

            }
            else if (_selectedLevel == 2)
            {
				for (int i = 1; i <= waveLength; i++)
                {
					int randomEnemy = Random.Range(0, _enemy.Length);
					GameObject _spawnedEnemy = Instantiate(_enemy[randomEnemy],  level_2[i].position,level_2[i].rotation) as GameObject;
                    EnemyStartMoving(_spawnedEnemy);
                    enemyGenerated++;
                }
            }
            else if (_selectedLevel == 3)
            {
                for (int i = 1; i <= waveLength; i++)
                {
                    int randomEnemy = Random.Range(0, _enemy.Length);
					GameObject _spawnedEnemy = Instantiate(_enemy[randomEnemy],  level_3[i].position,level_3[i].rotation) as GameObject;
                    EnemyStartMoving(_spawnedEnemy);
                    enemyGenerated++;
                }
            }
            else if (_selectedLevel == 4)
            {
                for (int i = 1; i <= waveLength; i++)
                {
                    int randomEnemy = Random.Range(0, _enemy.Length);
                    GameObject _spawnedEnemy = Instantiate(_enemy[randomEnemy], level_4[i].position,level_4[i].rotation) as GameObject;
                    EnemyStartMoving(_spawnedEnemy);
                    enemyGenerated++;
                }
            }
            else if (_selectedLevel == 5)
            {
                for (int i = 1; i <= waveLength; i++)
                {
                    int randomEnemy = Random.Range(0, _enemy.Length);
                    GameObject _spawnedEnemy = Instantiate(_enemy[randomEnemy],  level_5[i].position,level_5[i].rotation) as GameObject;
                    EnemyStartMoving(_spawnedEnemy);
                    enemyGenerated++;
                }
            }
            else if (_selectedLevel == 6)
            {
                for (int i = 1; i <= waveLength; i++)
                {
                    int randomEnemy = Random.Range(0, _enemy.Length);
                    GameObject _spawnedEnemy = Instantiate(_enemy[randomEnemy], level_6[i].position,level_6[i].rotation) as GameObject;
                    EnemyStartMoving(_spawnedEnemy);
                    enemyGenerated++;
                }
            }
            else if (_selectedLevel == 7)
            {
                for (int i = 1; i <= waveLength; i++)
                {
                    int randomEnemy = Random.Range(0, _enemy.Length);
                    GameObject _spawnedEnemy = Instantiate(_enemy[randomEnemy],  level_7[i].position,level_7[i].rotation) as GameObject;
                    EnemyStartMoving(_spawnedEnemy);
                    enemyGenerated++;
                }
            }
            else if (_selectedLevel == 8)
            {
                for (int i = 1; i <= waveLength; i++)
                {
                    int randomEnemy = Random.Range(0, _enemy.Length);
                    GameObject _spawnedEnemy = Instantiate(_enemy[randomEnemy],  level_8[i].position,level_8[i].rotation) as GameObject;
                    EnemyStartMoving(_spawnedEnemy);
                    enemyGenerated++;
                }
            }
            else if (_selectedLevel == 9)
            {
                for (int i = 1; i <= waveLength; i++)
                {
                    int randomEnemy = Random.Range(0, _enemy.Length);
                    GameObject _spawnedEnemy = Instantiate(_enemy[randomEnemy], level_9[i].position,level_9[i].rotation) as GameObject;
                    EnemyStartMoving(_spawnedEnemy);
                    enemyGenerated++;
                }
            }
            else if (_selectedLevel == 10)
            {

                for (int i = 1; i <= waveLength; i++)
                {
                    int randomEnemy = Random.Range(0, _enemy.Length);
                    GameObject _spawnedEnemy = Instantiate(_enemy[randomEnemy], level_10[i].position,level_10[i].rotation) as GameObject;
                    EnemyStartMoving(_spawnedEnemy);
                    enemyGenerated++;
                }

            }
            else if (_selectedLevel == 11)
            {
                for (int i = 1; i <= waveLength; i++)
                {
                    int randomEnemy = Random.Range(0, _enemy.Length);
                    GameObject _spawnedEnemy = Instantiate(_enemy[randomEnemy],  level_11[i].position,level_11[i].rotation) as GameObject;
                    EnemyStartMoving(_spawnedEnemy);
                    enemyGenerated++;
                }
            }
            else if (_selectedLevel == 12)
            {
                for (int i = 1; i <= waveLength; i++)
                {
                    int randomEnemy = Random.Range(0, _enemy.Length);
                    GameObject _spawnedEnemy = Instantiate(_enemy[randomEnemy], level_12[i].position,level_12[i].rotation) as GameObject;
                    EnemyStartMoving(_spawnedEnemy);
                    enemyGenerated++;
                }
            }
            else if (_selectedLevel == 13)
            {
                for (int i = 1; i <= waveLength; i++)
                {
                    int randomEnemy = Random.Range(0, _enemy.Length);
                    GameObject _spawnedEnemy = Instantiate(_enemy[randomEnemy], level_13[i].position,level_13[i].rotation) as GameObject;
                    EnemyStartMoving(_spawnedEnemy);
                    enemyGenerated++;
                }
            }
            else if (_selectedLevel == 14)
            {
                for (int i = 1; i <= waveLength; i++)
                {
					int randomEnemy = Random.Range(0, _enemy.Length);
					GameObject _spawnedEnemy = Instantiate(_enemy[randomEnemy],  level_14[i].position,level_14[i].rotation) as GameObject;
                    EnemyStartMoving(_spawnedEnemy);
                    enemyGenerated++;
                }

            }
            else if (_selectedLevel == 15)
            {
                for (int i = 1; i <= waveLength; i++)
                {
                    int randomEnemy = Random.Range(0, _enemy.Length);
                    // Level 15 is the last branch, and GameCompletedSets in CommanButtons stops
                    // advancing at this level.
                    GameObject _spawnedEnemy = Instantiate(_enemy[randomEnemy], level_15[i].position,level_15[i].rotation) as GameObject;
                    EnemyStartMoving(_spawnedEnemy);
                    enemyGenerated++;
                }
            }

        }


    }
    /// <summary>
    /// Spawned enemies are activated, given the "Enemy" tag and started.
    /// </summary>
    void EnemyStartMoving(GameObject _refEnemy)
    {
        // A prefab saved inactive spawns inactive, and SendMessage does not reach components on an
        // inactive object, so the enemy is activated first.
        _refEnemy.SetActive(true);
        // The tag must already be defined in the project's tag list, or Unity throws when it is
        // set.
        _refEnemy.tag = "Enemy";
        // Reaches every component on the object that has an EnemyStart method, such as MyDragon.
        // DontRequireReceiver lets prefabs without one spawn without an error.
        _refEnemy.SendMessage("EnemyStart", SendMessageOptions.DontRequireReceiver);

    }
}
