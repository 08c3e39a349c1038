using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Yellow power-up that freezes every enemy under the object named Viholliset when the player
/// touches it, and disappears after 15 seconds.
/// </summary>
public class Powerup1 : MonoBehaviour
{
    // Keltainen, joka pysäyttää viholliset

    private float timeSpawnedPU;

    // Start is called before the first frame update
    void Start()
    {
        //prefab saa attribute eli ajan kun se on ruudulla
        timeSpawnedPU = Time.time;   
    }

    // Update is called once per frame
    void Update()
    {
        if ((Time.time - timeSpawnedPU) >= 15)
        {
            Destroy(this.gameObject);
            GameObject.Find("GameController").GetComponent<GameController>().timeDestroyed = Time.time;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            //pu tuhoutuu
            Destroy(this.gameObject);
            //pysäytä viholliset
            Transform t = GameObject.Find("Viholliset").transform;
            int childCount = t.childCount;
            // Every child of Viholliset must carry an Enemy component, or this call throws.
            for (int i = 0; i < childCount; i++)
            {
                t.GetChild(i).transform.GetComponent<Enemy>().stopEnemy();
            }
            //jotta timeout ei tuhoa toista pu:ta heti kun tämä tuhoutuu
            GameObject.Find("GameController").GetComponent<GameController>().timeDestroyed = Time.time;
        }
    }
}
