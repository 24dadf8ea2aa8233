/*
 * Spawns a fish at the right edge at a random height and speed, then drifts it left at its own
 * speed, independent of scroll speed, while the game is unpaused.
 */
using UnityEngine;

public class Fish : SeaObjectBase
{
    static GameController gameController = null;

    private float speed = 0.4f;
    private Vector3 pos = Vector3.zero;

    public override void Init(float distanceDiff)
    {
        // Starting x of 5 is shifted left by distanceDiff, so a fish spawned later than planned
        // starts further along.
        this.transform.position = new Vector3(5f - distanceDiff, Random.Range(-0.4f, 0.85f), 0);
        speed = Random.Range(0.2f, 0.6f);

        if (gameController == null)
        {
            // Static, so the first fish finds the controller and every later fish reuses it.
            gameController = (GameController)FindObjectOfType(typeof(GameController));
        }
    }

    void Update()
    {
        if (gameController.paused)
        {
            return;
        }

        pos = transform.position;
        pos.x -= speed * Time.deltaTime;
        transform.position = pos;
    }
}
