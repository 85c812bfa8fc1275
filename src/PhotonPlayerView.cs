/*
 * Synchronises a player's local rotation and a destroy flag over Photon. The owning client writes
 * both into the stream, and other clients read them. Remote copies then apply the received
 * rotation each frame once at least one update has arrived.
 */
using UnityEngine;

/// <summary>
/// プレイヤーの回転と破壊フラグを同期するビュー
/// </summary>
public class PhotonPlayerView : Photon.MonoBehaviour
{
	//第三者のレンダリングプレーヤーのみ回転を制御
	private PhotonTransformViewRotationControl m_RotationControl;

	/// <summary>
	/// Stays false until the first stream is read, so remote copies don't overwrite their rotation
	/// before any data has come in.
	/// </summary>
	private bool m_ReceivedNetworkUpdate;

	private bool m_isDestroy;

	/// <summary>
	/// このオブジェクトのPhotonView
	/// </summary>
	private PhotonView m_PhotonView;
	
	//回転の同期設定
	private readonly PhotonTransformViewRotationModel m_RotationModel = new PhotonTransformViewRotationModel();

	void Awake()
	{
		// PhotonViewを取り出す
		m_PhotonView = GetComponent<PhotonView>();

		//破壊フラグをリセットする
		m_isDestroy = false;

		//コントロールの初期化を行う
		m_RotationControl = new PhotonTransformViewRotationControl(m_RotationModel);
	}

	void Update()
	{

		//自分のオブジェクトか、未接続ならすぐに戻る
		if (m_PhotonView == null || m_PhotonView.isMine || PhotonNetwork.connected == false)
		{
			return;
		}

		UpdateRotation();

	}

	/// <summary>
	///　受信した回転を適用する
	/// </summary>
		private void UpdateRotation()
		{

				if (!m_RotationModel.SynchronizeEnabled || !m_ReceivedNetworkUpdate)
				{
						return;
				}

				transform.localRotation = m_RotationControl.GetRotation(transform.localRotation);

		}
		//破壊フラグを立てる
		public void SetDestroy ()
	{
			this.m_isDestroy = true;
	}

		/// <summary>
		/// PhotonView ストリームを使用して、回転と破壊フラグを同期します
		/// </summary>
		private void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
		{
				// Rotation goes first and the flag second on both the writing and the reading
				// side; the two must stay in this order or the reads fall out of step.
				m_RotationControl.OnPhotonSerializeView(transform.localRotation, stream, info);

				if(stream.isWriting)
				{
						stream.SendNext(m_isDestroy);
				}
				else{
					m_isDestroy = (bool)stream.ReceiveNext();
				}

				if (stream.isReading)
				{
						m_ReceivedNetworkUpdate = true;
				}
		}
}
