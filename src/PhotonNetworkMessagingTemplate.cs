/*
 * Sample PUN flow that connects with game version "1.0" and joins a random room after reaching the
 * master server. When no random room can be joined, it creates a room for up to 20 players. The
 * room creator network-instantiates the boss prefab, and every client that joins builds a sample
 * player through PlayerWithBulletFactory. Most Photon callbacks here have empty bodies, so those
 * events arrive but change nothing.
 */
using UnityEngine;

/// <summary>
/// ルームへの入室にフォーカスしたシンプルな PUN の導入見本。
/// まず始めにルームに接続し、オブジェクトを色んな方法で生成しよう！
/// </summary>
public class PhotonNetworkMessagingTemplate : Photon.MonoBehaviour
{
	

	/// <summary>
	/// ロビーに自動接続せず、シーンを自動同期する設定を行う
	/// </summary>
		void Start()
		{
				PhotonNetwork.autoJoinLobby = false;
				PhotonNetwork.automaticallySyncScene = true;
		}

	/// <summary>
	/// 未接続の場合はPhotonに接続する
	/// </summary>
		void Update()
		{

			
				if (PhotonNetwork.connectionStateDetailed == PeerState.PeerCreated)
				{
						Debug.Log ("ConnectUsingSettings");
						// Photon matches only clients with the same version, so clients on "1.0"
						// here never share a room with clients that connect with another version
						// string.
						PhotonNetwork.ConnectUsingSettings("1.0");

						
				}

		}
		
	/// <summary>
	/// マスターサーバーに接続したらランダムなルームに参加する
	/// </summary>
		public void OnConnectedToMaster()
		{
				//ロビーの参加の必要がない。
				if (PhotonNetwork.networkingPeer.AvailableRegions != null)
				{
						Debug.LogWarning ("List of available regions counts " + PhotonNetwork.networkingPeer.AvailableRegions.Count
								+ ". First: " + PhotonNetwork.networkingPeer.AvailableRegions[0] + " \t Current Region: " + PhotonNetwork.networkingPeer.CloudRegion);
				}

			Debug.Log ("JoinRandomRoom");
				PhotonNetwork.JoinRandomRoom();
		}

		private void OnConnectedToPhoton()
		{
		}

		private void OnJoinedLobby()
		{

		}

		private void OnDisconnectedFromPhoton()
		{

		}

		private void OnConnectionFail(DisconnectCause cause)
		{


		}

		private void OnFailedToConnectToPhoton(DisconnectCause cause)
		{

		}

		private void OnPhotonMaxCccuReached()
		{


		}

		private void OnCustomAuthenticationFailed(string error)
		{


		}
	/// <summary>
	/// ルームを作成したときの処理
	/// </summary>
		private void OnCreatedRoom()
		{
				Debug.Log ("CreateBoss");
				// Loads from the Resources path with group 0; because it goes through
				// PhotonNetwork, the boss appears on every client in the room.
				PhotonNetwork.Instantiate("Prefab/Boss", new Vector3(0f,0f,0f), Quaternion.identity,0);
		}

		private void OnLeftLobby()
		{

		}

		private void OnReceivedRoomListUpdate()
		{

		}

		private void OnUpdatedFriendList()
		{

		}

		private void OnPhotonCreateRoomFailed()
		{


		}

	/// <summary>
	/// Photonの入室が成功したら呼ばれるメソッド
	/// </summary>
		private void OnJoinedRoom()
		{
				// The player returned by Create is not kept here.
				PlayerWithBulletFactory factory = PlayerWithBulletFactory.CreateSample ();

					factory.Create (this.gameObject);
		}

		private void OnLeftRoom()
		{

		}

		private void OnPhotonPlayerConnected(PhotonPlayer player)
		{


		}

		private void OnPhotonPlayerDisconnected(PhotonPlayer player)
		{


		}
		
		/// <summary>
		/// ルーム参加に失敗したら再度ランダムなルームに参加する
		/// </summary>
		private void OnPhotonJoinRoomFailed()
		{
				Debug.Log ("JoinRandomRoom");
				PhotonNetwork.JoinRandomRoom();
		}
	/// <summary>
	/// ランダムなルームに参加できなかったらルームを作成する
	/// </summary>
		private void OnPhotonRandomJoinFailed()
		{
				Debug.Log ("CreateRoom");
				
				RoomOptions roomOptions = new RoomOptions(){ maxPlayers = 20 };
			
				PhotonNetwork.CreateRoom(null, roomOptions, null);
		}

		private void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
		{

		}

		private void OnPhotonCustomRoomPropertiesChanged()
		{

		}

		private void OnPhotonPlayerPropertiesChanged(object[] player)
		{

		}

		private void OnMasterClientSwitched(PhotonPlayer newMasterClient)
		{

		}

		/// <summary>
		///PhotonInstatiate実行時の処理
		/// </summary>
		/// <param name="info">生成時の情報</param>
		private void OnPhotonInstantiate(PhotonMessageInfo info)
		{
				// Stops the dispatch of incoming Photon messages from this point on; nothing in
				// this class sets isMessageQueueRunning back to true.
				PhotonNetwork.isMessageQueueRunning = false;
		}
}
