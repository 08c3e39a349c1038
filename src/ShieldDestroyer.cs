/*
 * Destroys its own GameObject fifteen seconds after the DestroyShield coroutine starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShieldDestroyer : MonoBehaviour
{

    IEnumerator DestroyShield()
    {
        yield return new WaitForSeconds(15f);
        Destroy(this.gameObject);
    }
}
