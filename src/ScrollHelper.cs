/*
 * Scrolls this object left at the controller's scroll speed while unpaused, and destroys it past x
 * = -5. The controller lookup is static, so it is shared across every instance.
 */
using UnityEngine;

public class ScrollHelper : MonoBehaviour
{
    static GameController gameController = null;

    void Start()
    {
        if (gameController == null)
        {
            gameController = (GameController)FindObjectOfType(typeof(GameController));
        }
    }

    void Update()
    {
        if (gameController.paused)
        {
            return;
        }

        Vector3 pos = transform.position;
        pos.x -= gameController.scrollSpeed * Time.deltaTime;
        transform.position = pos;

        if (pos.x < -5f)
        {
            GameObject.Destroy(gameObject);
        }
    }
}
