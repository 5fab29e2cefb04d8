/*
 * Keeps a health bar over the player's head in the UI and scales it by distance from the main
 * camera, using the distance at start as the reference. W and S also move the player one local
 * unit per frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class enemy_hp : MonoBehaviour
{
    private UILabel EnemyLevel;
    private UILabel EnemyName;

    //player
    public Transform player;
    public Transform hp;
    private float distance;

    private Transform Head;

    // Use this for initialization
    void Start()
    {

        EnemyLevel = this.transform.Find("label_enemylevel").GetComponent<UILabel>();
        EnemyName = this.transform.Find("label_enemyname").GetComponent<UILabel>();
        Head = player.Find("Head");

        distance = Vector3.Distance(Head.position, Camera.main.transform.position);
        Info();
    }

    public void Info()
    {
        EnemyLevel.text = "Lv??";
        EnemyName.text = "enemy??";
        this.transform.GetComponent<UISlider>().value = 1.0F;
    }

    void Update()
    {
        // Scale is start distance over current distance: 10 at start and 20 now gives 0.5.
        float scale = distance / Vector3.Distance(Head.position, Camera.main.transform.position);

        hp.position = WorldToUI(Head.position);
        hp.localScale = Vector3.one * scale;

        if (Input.GetKey(KeyCode.W))
        {
            player.Translate(Vector3.forward);
        }
        if (Input.GetKey(KeyCode.S))
        {
            player.Translate(Vector3.back);
        }
    }

    /// <summary>
    /// Projects through the scene camera to the screen, then back through the UI camera, and sets z
    /// to zero to place the point on the UI plane.
    /// </summary>
    public static Vector3 WorldToUI(Vector3 pos)
    {
        Vector3 tarPos = Camera.main.WorldToScreenPoint(pos);
        Vector3 wordPos = UICamera.mainCamera.ScreenToWorldPoint(tarPos);
        wordPos.z = 0;
        return wordPos;
    }
}
