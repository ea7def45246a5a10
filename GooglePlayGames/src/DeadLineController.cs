/*
 * Drives the chaser that follows the player from behind. While the player is active and the game
 * is not paused, it moves forward at speed. If it falls more than maximumDistance spaces behind,
 * it snaps to that distance. Sideways, it adds up the player's x movement and drifts by that
 * amount, setting the left or right animator int to 1 while moving and 2 when it stops. Touching
 * the player plays the attack sound and motion, while PlayNearSE and StopNearSE control a looping
 * warning sound.
 */
using UnityEngine;
using EvvaRio;    //フレームワークを使うために記述が必要

using RoadCrossing_Custom;

public class DeadLineController : MonoBehaviour
{
    public float speed;
    public float sideMoveSpeed;
    public float waitTime = 0.5f;//猶予時間
    public GameObject Model;
    public int maximumDistance = 3;
    public AudioClip attackSE;
    public AudioClip nearSE;

    private Transform player;
    private Vector3 temPlayerPos;
    private GameObject child;
    private Animator anima;
    public string atkMotionName = "ro_A01_atk";
    private AudioSource audioSource;
    private float amountMovement;
    private int leftMove;
    private int rightMove;
    private int atk;
    private GameContoroller gc;

    // Use this for initialization
    void Start()
    {
        player = GameObject.Find("Player").transform;
        child = Instantiate(Model);
        child.transform.SetParent(transform, false);
        // The model sits one space behind this object's origin.
        child.transform.localPosition = new Vector3(0, 0, -Common.spaceSize);

        anima = GetComponentInChildren<Animator>();
        atk = Animator.StringToHash("Atk");
        leftMove = Animator.StringToHash("Move_Left");
        rightMove = Animator.StringToHash("Move_Right");
        
        audioSource = gameObject.GetComponent<AudioSource>();
        audioSource.volume = Player.GetPlayer().GetSoundVolume();

        audioSource.clip = attackSE;

        gc = GameObject.Find("GameController").GetComponentInChildren<GameContoroller>();
    }

    // Update is called once per frame
    void Update()
    {
        if (player.gameObject.GetComponent<PlayerController>().GetIsActive() == true
           && gc.GetIsPause() == false)
        {
            //一定距離になるまで追跡
            if (Mathf.Abs(player.position.z - gameObject.transform.position.z) <= Common.spaceSize * maximumDistance)
            {
                gameObject.transform.position += new Vector3(0, 0, speed * Time.deltaTime);
            }
            else
            {
                gameObject.transform.position = player.position - new Vector3(0, 0, Common.spaceSize * maximumDistance);
            }

            //プレイヤーの移動後のばしょに今移動しているのを足す
            amountMovement += (player.position.x - temPlayerPos.x);

            //コマンドがきてたらストップ
            if ((anima.GetInteger(rightMove) == 1 && transform.position.x > player.position.x) ||
                (anima.GetInteger(leftMove) == 1 && transform.position.x < player.position.x))
            {
                amountMovement = 0;
                transform.position = new Vector3(player.position.x, transform.position.y, transform.position.z);
            }
            //プレイヤーが動いてたら動かす
            if (amountMovement > 0)
            {
                //右において
                anima.SetInteger(rightMove, 1);
            }
            else if (amountMovement < 0)
            {
                //左
                anima.SetInteger(leftMove, 1);
            }
            //0になったら
            else if (anima.GetInteger(rightMove) == 1)
            {
                anima.SetInteger(rightMove, 2);
            }
            else if (anima.GetInteger(leftMove) == 1)
            {
                anima.SetInteger(leftMove, 2);
            }

            // Each frame drifts by the whole sum times deltaTime and does not reduce the sum; only
            // the passing check above resets it.
            transform.position += new Vector3(amountMovement * Time.deltaTime, 0, 0);

            temPlayerPos = player.position;
        }
    }

    public void Attack()
    {
        audioSource.Stop();
        audioSource.loop = false;
        audioSource.clip = attackSE;
        audioSource.Play();
        anima.Play(atkMotionName);
    }

    /// <summary>
    /// Returns the attack and both move parameters to their idle values.
    /// </summary>
    public void Reset()
    {
        anima.SetBool(atk, false);
        anima.SetInteger(leftMove, 0);
        anima.SetInteger(rightMove, 0);
    }

    void OnTriggerEnter(Collider collision)
    {
        if (collision.tag == "Player")
        {
            Attack();
        }
    }

    public void PlayNearSE()
    {
        audioSource.loop = true;
        audioSource.clip = nearSE;
        if(audioSource.isPlaying == false)
        {
            audioSource.Play();
        }
    }

    public void StopNearSE()
    {
        // Turning off loop lets the current play finish instead of cutting it off.
        audioSource.loop = false;
    }
}
