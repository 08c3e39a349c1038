using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Gold power-up that makes the player invincible and shows a shield; it disappears after 15
/// seconds.
/// </summary>
public class Powerup2 : MonoBehaviour
{
    // kultainen pisti tekee pelaaja hetkellisesti haavoittumattoksi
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
            //vaihda pelaajan status vihollisille haavoittumattomaksi
            other.transform.GetComponent<Player>().setInvincible();
            //jotta timeout ei tuhoa toista pu:ta heti kun tämä tuhoutuu
            GameObject.Find("GameController").GetComponent<GameController>().timeDestroyed = Time.time;

        }
    }
}
