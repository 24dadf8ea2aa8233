/*
 * Places an item at x = 5 with a random height, then scrolls it left at the controller's scroll
 * speed.
 */
using UnityEngine;

public class Item : MonoBehaviour
{
    GameController gameController;

    void Start()
    {
        gameController = (GameController)FindObjectOfType(typeof(GameController));
        transform.position = new Vector3(5f, Random.Range(-1f, 1f), 0);
    }

    void Update()
    {
        Vector3 pos = transform.position;
        pos.x -= gameController.scrollSpeed * Time.deltaTime;
        transform.position = pos;

        // Leaving the visible band in any direction, past x = -5 or beyond |y| = 1.5, destroys the
        // item.
        if (pos.x < -5f)
        {
            GameObject.Destroy(gameObject);
        }

        if (pos.y > 1.5f)
        {
            GameObject.Destroy(gameObject);
        }

        if (pos.y < -1.5f)
        {
            GameObject.Destroy(gameObject);
        }
    }
}
