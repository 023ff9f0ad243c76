/*
 * Handles the BGM and SE on/off buttons. Each press forwards the setting to the game manager and
 * also moves a hidden sequence counter. The sequence is BGM on, off, off, on, on; at step 5,
 * Update calls ClearBGMGimmick. Any SE press, or any BGM press out of order, sets the counter back
 * to zero.
 */
using UnityEngine;

public class SoundButtonScript : MonoBehaviour
{
    [SerializeField] private GameObject gameManager;    //ゲームマネージャー
    [SerializeField] private GameObject BGMTrue;
    [SerializeField] private GameObject BGMFalse;
    [SerializeField] private GameObject SETrue;
    [SerializeField] private GameObject SEFalse;
    /// <summary>
    /// Steps 0 to 5 through the BGM on, off, off, on, on sequence.
    /// </summary>
    private int BGMGimmick;

    public SoundButtonScript()
    {

    }

    void Start()
    {
        GimmickReset();
    }

    void Update()
    {
        // Nothing resets the counter here, so ClearBGMGimmick runs every frame until a button
        // press changes it.
        if(BGMGimmick == 5)
        {
            gameManager.GetComponent<GameManager>().ClearBGMGimmick();
        }
    }

    //BGMをオンにする
    public void BGM_True()
    {
        gameManager.GetComponent<GameManager>().PushButtonSE01();
        gameManager.GetComponent<GameManager>().SoundControll("BGM", true);
        if (BGMGimmick == 0)
        {
            BGMGimmick = 1;
        }
        else if (BGMGimmick == 3)
        {
            BGMGimmick = 4;
        }
        else if (BGMGimmick == 4)
        {
            BGMGimmick = 5;
        }
        else
        {
            // A wrong press goes to 0, not to 1, so pressing BGM on twice from the start ends at
            // 0.
            GimmickReset();
        }
    }

    //BGMをオフにする
    public void BGM_False()
    {
        gameManager.GetComponent<GameManager>().PushButtonSE01();
        gameManager.GetComponent<GameManager>().SoundControll("BGM", false);
        if (BGMGimmick == 1)
        {
            BGMGimmick = 2;
        }
        else if (BGMGimmick == 2)
        {
            BGMGimmick = 3;
        }
        else
        {
            GimmickReset();
        }
    }

    //SEをオンにする
    public void SE_True()
    {
        gameManager.GetComponent<GameManager>().PushButtonSE01();
        gameManager.GetComponent<GameManager>().SoundControll("SE", true);
        // SE presses are never part of the sequence, so they always undo any progress.
        GimmickReset();
    }

    //SEをオフにする
    public void SE_False()
    {
        gameManager.GetComponent<GameManager>().SoundControll("SE", false);
        GimmickReset();
    }

    public void GimmickReset()
    {
        BGMGimmick = 0;
    }
}
