/*
 * Drives a player that carries a sword. Awake creates its move controller, and Start feeds it one
 * LEFT input and toggles the sword attack. Each Update reads the InputController to move and to
 * set the run or sit_down animation trigger.
 */
using UnityEngine;

/// <summary>
/// 入門用
/// </summary>
public class PlayerWithSword : MonoBehaviour
{
    private PhotonView m_PhotonView;
    private PhotonPlayerView m_PlayerView;
    private PlayerMoveController m_moveController;

    private InputController m_inputController;
    private InputEvnet m_inputEvent;

    private void Awake()
    {

        m_moveController = new PlayerMoveController( gameObject, Vector3.zero, 5.2f, 0); 
    }

    // Use this for initialization
    void Start()
    {
        m_PhotonView = GetComponent<PhotonView>();
        m_PlayerView = GetComponent<PhotonPlayerView>();

        // 入門コードのため、入力を仮に設定する
        m_inputController = GetComponent<InputController>();

        // This one-off input runs the move controller once with LEFT held, before any real input
        // arrives.
        InputEvnet input = new InputEvnet();
        input.LEFT = true;
        m_moveController.Execute(ref input);
        GetComponent<Sword>().ToggleAttack();

        Debug.Log("PlayerWithSword Photon ID" + m_PhotonView.owner.ID );
    }

    // Update is called once per frame
    void Update()
    {
        // 入力
        InputEvnet input = m_inputController.GetEvent();

        if (input.LEFT || input.RIGHT)
        {
            // A trigger is set every frame, whatever state the animator is in.
            gameObject.GetComponent<AnimationControl>().anim.SetTrigger("run");
        }else{
            gameObject.GetComponent<AnimationControl>().anim.SetTrigger("sit_down");
        }
        


        m_moveController.Execute(ref input);
        input.isOld = true;
    }


    public void onDestroy() {
        m_PlayerView.SetDestroy();
    }
}
