using UnityEngine;

public class ShakeScript : MonoBehaviour
{
    [SerializeField] private GameObject gameManager;    //ゲームマネージャー

    private Vector3 Acceleration;       //加速度センサーの値が入る
    private Vector3 preAcceleration;    //一個前のフレームの加速度センサーの値

    private float DotProduct;   //内積
    /// <summary>
    /// The count is static, so it is shared by every instance and survives when this object is
    /// disabled. ShakeReset is the only place that clears it.
    /// </summary>
    public static int ShakeCount;     //振った回数

    public ShakeScript()
    {

    }

    // Start is called before the first frame update
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
        ShakeCheck();

        // Pressing the space key hands over the key without shaking the device.
        if (Input.GetKeyDown("space"))
        {
            GetKey();
        }
    }

    //二回ぶるぶると来たときに反応するやつ
    private void ShakeCheck()
    {
        preAcceleration = Acceleration;
        //現在の加速度を取得
        Acceleration = Input.acceleration;
        DotProduct = Vector3.Dot(Acceleration, preAcceleration);//内積
        // A negative dot product means the acceleration turned by more than 90 degrees since the
        // last frame. On the very first frame the previous value is zero, so that frame never
        // counts.
        if (DotProduct < 0)//内積が負なら方向が変わってる
        {
            ShakeCount++;
            Debug.Log("ShakeCount : " + ShakeCount);

            if (ShakeCount >= 2)
            {
                GetKey();
                // Disabling the object stops Update, so the key is given only once per activation.
                this.gameObject.SetActive(false);
            }
        }
    }

    //鍵を手に入れる処理
    private void GetKey()
    {
        gameManager.GetComponent<GameManager>().GetItem(4);
    }

    //振った回数をリセットする
    public void ShakeReset()
    {
        ShakeCount = 0;
    }
}
