/*
 * Polls the keyboard each frame into a fresh InputEvnet: Space sets A, the arrow keys set LEFT and
 * RIGHT, and Z and X set TURN_LEFT and TURN_RIGHT. GetEvent returns a copy of that frame's struct,
 * so callers that change it do not touch the stored one.
 */
using UnityEngine;

/// <summary>
/// InputEventのコントローラ
/// 複数のControllerを生成して併用してよし
/// </summary>
class InputController : Photon.MonoBehaviour
{
    InputEvnet m_event = new InputEvnet();


    void Update()
    {
        m_event = new InputEvnet();
        m_event.isOld = false;
        if (Input.GetKey(KeyCode.Space))
            m_event.A = true;
        if (Input.GetKey(KeyCode.LeftArrow))
            m_event.LEFT = true;
        if(Input.GetKey(KeyCode.RightArrow))
            m_event.RIGHT = true;

        if (Input.GetKey(KeyCode.Z))
        {
            m_event.TURN_LEFT = true;
        }

        if(Input.GetKey(KeyCode.X))
        {
            m_event.TURN_RIGHT = true;
        }
    }

    public InputEvnet GetEvent()
    {
        return this.m_event;
    }
}
