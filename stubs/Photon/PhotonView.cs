// Stand-in for Photon Unity Networking (PUN 1.x): the behaviours and views that the game's scripts
// build on, and the stream that a view writes its state to or reads it from.
using System.Collections.Generic;
using UnityEngine;

namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        public PhotonView photonView
        {
            get { return GetComponent<PhotonView>(); }
        }
    }
}

public class PhotonView : Photon.MonoBehaviour
{
    public PhotonPlayer owner { get; internal set; }

    public bool isMine
    {
        get { return owner != null && owner == PhotonNetwork.player; }
    }
}

// A writing stream collects what is sent; a reading one gives back the values it was made from,
// as a remote copy receives them.
public class PhotonStream
{
    readonly bool write;
    internal readonly List<object> data;
    int next;

    public PhotonStream(bool write, object[] incomingData)
    {
        this.write = write;
        data = new List<object>(incomingData ?? new object[0]);
    }

    public bool isWriting
    {
        get { return write; }
    }

    public bool isReading
    {
        get { return !write; }
    }

    public void SendNext(object obj)
    {
        data.Add(obj);
    }

    public object ReceiveNext()
    {
        return data[next++];
    }
}

public class PhotonTransformViewRotationModel
{
    public bool SynchronizeEnabled = true;
}

// Writes or reads the rotation while the model is enabled.
public class PhotonTransformViewRotationControl
{
    readonly PhotonTransformViewRotationModel m_Model;
    Quaternion m_NetworkRotation = Quaternion.identity;

    public PhotonTransformViewRotationControl(PhotonTransformViewRotationModel model)
    {
        m_Model = model;
    }

    // The last rotation received.
    public Quaternion GetRotation(Quaternion currentRotation)
    {
        return m_NetworkRotation;
    }

    public void OnPhotonSerializeView(Quaternion currentRotation, PhotonStream stream, PhotonMessageInfo info)
    {
        if (!m_Model.SynchronizeEnabled)
        {
            return;
        }
        if (stream.isWriting)
        {
            stream.SendNext(currentRotation);
        }
        else
        {
            m_NetworkRotation = (Quaternion)stream.ReceiveNext();
        }
    }
}
