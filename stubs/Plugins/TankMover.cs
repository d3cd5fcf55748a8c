// Stand-in for the HWR weapon system's TankMover on the player's tank, not its code: only the fire
// buttons that FireMissile calls. A shot aims at the nearest enemy and hits the first enabled
// collider on that line within range.
using UnityEngine;

namespace HWRWeaponSystem
{
    public class TankMover : MonoBehaviour
    {
        public float range = 100f;

        public void FireBtn()
        {
            Shoot("Missile", "HeadShot", "GetHeadShot");
        }

        public void BulletBtn()
        {
            Shoot("Bullet", "ShootOnBodyParts", "GetShootOnParts");
        }

        /// <summary>A hit zone gets zoneHit; an enemy hit on its own collider gets enemyHit.</summary>
        void Shoot(string weapon, string zoneHit, string enemyHit)
        {
            GameObject target = null;
            foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
            {
                if (target == null || Vector3.Distance(enemy.transform.position, transform.position) < Vector3.Distance(target.transform.position, transform.position))
                {
                    target = enemy;
                }
            }
            RaycastHit hit;
            if (target != null && Physics.Raycast(transform.position, target.transform.position - transform.position, out hit, range))
            {
                GameObject hitObject = hit.collider.gameObject;
                Debug.Log(weapon + " hit " + hitObject.name);
                hitObject.SendMessage(hitObject.tag == "Enemy" ? enemyHit : zoneHit, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
