/*
 * Drives joining a Photon room for the main game scene. Update connects while the peer exists but
 * has not yet connected. Reaching the master server leads to a random join, and a failed random
 * join creates a room for up to 20 players. The client that creates the room spawns the boss.
 * Joining a room asks the MainGameScene component on the same GameObject to create the local
 * player.
 */
using UnityEngine;


/// <summary>
/// Photonの入室を制御し、プレーヤーのインスタンスを生成を実行するクラス
/// </summary>
	internal class PhotonMainGameScene : Photon.MonoBehaviour
	{

		/// <summary>
		/// ロビーに自動接続せず、シーンを自動同期する設定を行う。
		/// </summary>
			void Start()
			{

					PhotonNetwork.autoJoinLobby = false;
					PhotonNetwork.automaticallySyncScene = true;


					Debug.Log ("PhotonNetwork.autoCleanUpPlayerObjects");
					Debug.Log (PhotonNetwork.autoCleanUpPlayerObjects);
			}

		/// <summary>
		/// 未接続の場合はPhotonに接続する
		/// </summary>
			void Update()
			{
					// PeerCreated holds only before any connection attempt, so this connects once;
					// the version string keeps these clients apart from clients using another
					// version.
					if (PhotonNetwork.connectionStateDetailed == PeerState.PeerCreated)
					{

							PhotonNetwork.ConnectUsingSettings("3.0");
					 
					}
 
			}

		/// <summary>
		/// Photonのマスターに接続できた際の処理
		/// </summary>
			public void OnConnectedToMaster()
			{
					//ロビーに接続する必要は一旦ない。
					if (PhotonNetwork.networkingPeer.AvailableRegions != null)
					{
							Debug.LogWarning ("List of available regions counts " + PhotonNetwork.networkingPeer.AvailableRegions.Count
									+ ". First: " + PhotonNetwork.networkingPeer.AvailableRegions[0] + " \t Current Region: " + PhotonNetwork.networkingPeer.CloudRegion);
					}

					PhotonNetwork.JoinRandomRoom();
			}

		/// <summary>
		///  ルーム参加に失敗したら再度ランダムなルームに参加する
		/// </summary>
			private void OnPhotonJoinRoomFailed()
			{
				PhotonNetwork.JoinRandomRoom();
			}

			private void OnPhotonRandomJoinFailed()
			{
					RoomOptions roomOptions = new RoomOptions(){ maxPlayers = 20 };
				// A null name lets the server assign one.
				PhotonNetwork.CreateRoom(null, roomOptions, null);
			}

		/// <summary>
		/// ルームを作成した時のメソッド
		/// </summary>
			private void OnCreatedRoom()
			{
					PhotonNetwork.Instantiate("Prefab/Boss/Boss", Vector3.zero, Quaternion.identity, 0);
			}
		/// <summary>
		/// 入室が成功した時のメソッド
		/// </summary>
			private void OnJoinedRoom()
			{

					GetComponent<MainGameScene> ().CreatePlayer ();
			}
		/// <summary>
		/// 他のプレイヤーが入室した時のメソッド
		/// </summary>
		/// <param name="player">Player.</param>
			private void OnPhotonPlayerConnected(PhotonPlayer player)
			{
			}
		/// <summary>
		/// 他のプレイヤーが切断した時のメソッド
		/// </summary>
		/// <param name="player">Player.</param>
			private void OnPhotonPlayerDisconnected(PhotonPlayer player)
			{
			}
}
