/*
 * Shares the boss's defeated flag from the master client to the other clients through Photon
 * serialization. Only the master can set the flag, and it writes the flag whenever it serializes;
 * the other clients read it. On the master, GetDestroy reports true only after the flag has been
 * written once while set, so the master does not act before the others can receive it.
 */
using UnityEngine;

public class PhotonBossView : Photon.MonoBehaviour {

    private bool m_IsDestroy;
    private bool m_Send;

    private PhotonView m_PhotonView;
    // Use this for initialization
    void Awake()
    {
        m_PhotonView = GetComponent<PhotonView>();

        m_Send = false;
        m_IsDestroy = false;
    }

    public void SetDestroy() {
        if (PhotonNetwork.isMasterClient)
        {
            m_IsDestroy = true;
        }
    }

    public bool GetDestroy() {
        if(PhotonNetwork.isMasterClient) {
            if(m_Send) {
                return m_IsDestroy;
            }
        }else {
            return m_IsDestroy;
        }

        return false;
    }

    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        // Sendする時はマスターのみ許可
        if (stream.isWriting)
        {
            if (PhotonNetwork.isMasterClient)
            {
                stream.SendNext(this.m_IsDestroy);
                if (m_IsDestroy)
                {
                    m_Send = true;
                }
            }
        }else {
            if (!PhotonNetwork.isMasterClient)
            {
                this.m_IsDestroy = (bool)stream.ReceiveNext();
            }
        }
    }
}
