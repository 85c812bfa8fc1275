using UnityEngine;

/// <summary>
/// マテリアル切り替え始めました
/// </summary>
public class SwitchMaterial : MonoBehaviour {
	//マテリアルを複数用意
	public Material material520;
	public Material material540;
	public Material material560;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	//マテリアルを切り替える関数
	public void SwitchTo520() {
		// Each switch replaces the material outright, so all three material fields must be set in
		// the Inspector.
		this.renderer.material = material520;
	}

	public void SwitchTo540() {
		this.renderer.material = material540;
	}

	public void SwitchTo560() {
		this.renderer.material = material560;
	}
}
