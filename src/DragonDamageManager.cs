/*
 * Receives hits on a dragon's body parts and passes them to the MyDragon component on _enemyRoot.
 * Body hits and head hits both end in the same handler there, which removes 50 health while the
 * round is running, so two hits of either kind kill.
 */
using UnityEngine;

public class DragonDamageManager : MonoBehaviour
{
    public GameObject _enemyRoot;
    private Animation enemyAnim;


	void Start ()
    {
        enemyAnim = gameObject.GetComponent<Animation>();
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    //////////////////Damage Points/////////////////
    public void ShootOnBodyParts()
    {
        if (_enemyRoot != null)
        {
            _enemyRoot.GetComponent<MyDragon>().GetShootOnParts();
        }

    }

    public void HeadShot()
    {
        if (_enemyRoot != null)
        {
            _enemyRoot.GetComponent<MyDragon>().GetHeadShot();
        }
    }
}
