using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Teal power-up whose pickup asks GameController to put a shield around the walls; it disappears
/// after 15 seconds.
/// </summary>
public class Powerup3 : MonoBehaviour
{
    // Sinivihreä pisti joka ilmestyy tuhottaessa iso vihu
    // tekee tuhoajan muurien ympärille hetkeksi aikaa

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
            //aktivoi pelikontrollerista otto muurien ympäri
            GameObject.Find("GameController").GetComponent<GameController>().setShield();
            //jotta timeout ei tuhoa toista pu:ta heti kun tämä tuhoutuu
            GameObject.Find("GameController").GetComponent<GameController>().timeDestroyed = Time.time;
        }
    }
}
