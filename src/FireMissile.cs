/*
 * Forwards missile and bullet button presses to the first TankMover found in the scene. The lookup
 * waits one second after Start, and until it has found one both buttons do nothing.
 */
using UnityEngine;
using HWRWeaponSystem;

public class FireMissile : MonoBehaviour 
{
    private TankMover _refTankMover;

    void Start () 
    {

        Invoke("SetReference", 1.0f);
	}

    void SetReference()
    {
        _refTankMover = FindObjectOfType<TankMover>();
        if (_refTankMover != null)
        {
            Debug.Log(_refTankMover.gameObject.name);
        }
    }
	void Update () 
    {
	}
    public void Btn_FireMissile()
    {

        if (_refTankMover != null)
        {

            _refTankMover.FireBtn();
        }
    }

    public void Btn_FireBullet()
    {
        if (_refTankMover != null)
        {
            _refTankMover.BulletBtn();
        }
    }
}
