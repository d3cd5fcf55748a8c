/*
 * Keeps this object turned toward the object tagged Player, looking that object up again each
 * frame while it is missing. It switches itself off three seconds after each time it is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ThrowFlameAtPlayer : MonoBehaviour
{
    private GameObject player;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

    void OnEnable()
    {
        Invoke("SelfDisable", 3.0f);
    }

    void SelfDisable()
    {
        CancelInvoke("SelfDisable");

        gameObject.SetActive(false);
    }

    void Update()
    {
        if (player == null)
        {
            player = GameObject.FindGameObjectWithTag("Player");
        }
        if (player != null)
        {
            transform.LookAt(player.transform);
        }
    }
}
