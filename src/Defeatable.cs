/*
 * Removes a player hit by an enemy, an enemy bullet or a layer 12 collider. The trigger first
 * disables the collider so later hits are ignored. It then shrinks the local Z scale over one
 * second and waits five more seconds, after which the owning client network-destroys the player
 * and asks MainGameScene for a new one.
 */
using UnityEngine;
using System.Collections;

public class Defeatable : MonoBehaviour
{
    private MainGameScene mainGameScene;
    private PhotonView photonView;

    // Use this for initialization
    void Start ()
    {
        mainGameScene = GameObject.Find("MainGameScene").GetComponent<MainGameScene>();
        photonView = GetComponent<PhotonView>();
    }
	
	// Update is called once per frame
	void Update () {
	}

	// 敵の弾に当たったら消える
	public void OnTriggerEnter(Collider other)
    {
		if(other.gameObject.layer == (int)MainGameScene.LAYER.ENEMY ||other.gameObject.layer == (int)MainGameScene.LAYER.ENEMY_BULLET ||  other.gameObject.layer == 12){
			this.collider.enabled = false;
			Debug.Log("Player defeated!");

			StartCoroutine(BeforeDestroy());
		}
	}

	IEnumerator BeforeDestroy()
	{
        yield return StartCoroutine(DefeatAnimation());
		yield return new WaitForSeconds(5);

        // Only the owner may destroy and respawn, so each defeat makes one replacement.
        if (photonView.isMine)
        {
            PhotonNetwork.Destroy(gameObject);
            mainGameScene.CreatePlayer();
        }
    }

	IEnumerator DefeatAnimation()
	{
		float startTime = Time.time;
		while(Time.time - startTime < 1)
		{
			transform.localScale -= new Vector3(0,0,Time.deltaTime);
			yield return null;
		}
		yield break;
	}
}
