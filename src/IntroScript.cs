/*
 * Title screen. It spawns one title character at start and another each time the stopwatch passes
 * one second, resetting it after each spawn. On the first key press seen in OnGUI it plays its
 * sound, fades out over two seconds, loads the main scene and fades back in. isPushed blocks later
 * presses from starting another load.
 */
using UnityEngine;

//タイトル
class IntroScript : MonoBehaviour
{
    public Texture buttonTexture;
    bool isPushed = false;

    StopWatch stopWatch = StopWatch.Create();

    void CreateCharacter()
    {
        UnityEngine.Object prefab =
        Resources.Load("Prefab/titleCharacter");
        GameObject obj = Instantiate(prefab) as GameObject;
        obj.transform.parent = this.gameObject.transform;
        obj.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
    }

    /// <summary>
    /// Places the new character at t's local position and leaves its scale unchanged.
    /// </summary>
    void CreateCharacter(Transform t)
     {
         UnityEngine.Object prefab =
         Resources.Load("Prefab/titleCharacter");
         GameObject obj = Instantiate(prefab) as GameObject;
         obj.transform.parent = this.gameObject.transform;
         obj.transform.localPosition = t.localPosition;
     }

       void Start()
        {
           
            CreateCharacter();
        }

        void Update()
        {
            stopWatch.Update();

            if(stopWatch.ElapsedTime > 1) {
                CreateCharacter();
                stopWatch.Reset();
            }
        }

    void OnGUI()
    {
        // OnGUI can run several times per frame, so isPushed, not the key check alone, limits this
        // to one load.
        if (!this.isPushed && Input.anyKeyDown)
        {
            GetComponent<AudioSource>().Play();
            LoadLevel("MainGameScene");
            this.isPushed = true;
        }
    }
   
    //ロード
    private void LoadLevel(string name)
    {
        // フェード時間
        float time = 2;

        SingletonMonoBehaviour<FadeCamera>.Instance.FadeOut(time, () =>
        {
            Application.LoadLevel(name);

            SingletonMonoBehaviour<FadeCamera>.Instance.FadeIn(time, () =>
            {

            });
        });
    }
}
