/*
 * Tracks a three-button sequence. Pressing Push01, Push02 and Push03 in that order calls the game
 * manager's ClearPCGimmick, and any out-of-order press sets the progress back to zero.
 */
using UnityEngine;

public class PCGimmickScript : MonoBehaviour
{
    [SerializeField] private GameObject gameManager;    //ゲームマネージャー

    private int EventProgress;

    public PCGimmickScript()
    {

    }

    // Start is called before the first frame update
    private void Start()
    {
        EventProgress = 0;
    }

    // Update is called once per frame
    private void Update()
    {

    }

    /// <summary>
    /// Pressing this again at any later step resets progress to zero instead of restarting at one.
    /// </summary>
    public void Push01()
    {
        if(EventProgress == 0)
        {
            EventProgress = 1;
        }
        else
        {
            EventProgress = 0;
        }
    }

    public void Push02()
    {
        if (EventProgress == 1)
        {
            EventProgress = 2;
        }
        else
        {
            EventProgress = 0;
        }
    }

    public void Push03()
    {
        if (EventProgress == 2)
        {
            // Progress stays at 2 here, so every later Push03 press calls ClearPCGimmick again.
            gameManager.GetComponent<GameManager>().ClearPCGimmick();
        }
        else
        {
            EventProgress = 0;
        }
    }
}
