/*
 * Starts an asynchronous load of SampleScene when this component wakes, reloads that scene
 * whenever ResetGame is broadcast, and then hides itself. AsyncLoadScene stores a progress closure
 * that Update polls every frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StartPanel : MonoBehaviour
{
    private System.Action prgCB = null;
    private void Awake()
    {
        AsyncLoadScene("SampleScene", null);
        EventCenter.AddListener(EventDefine.ResetGame,Reload);
        Hide();
    }

    private void Reload()
    {
        SceneManager.LoadSceneAsync("SampleScene");
    }

    public void AsyncLoadScene(string sceneName, System.Action loaded)
    {
        AsyncOperation sceneAsync = SceneManager.LoadSceneAsync(sceneName);
        // The closure captures sceneAsync. Once progress reaches 1 it runs loaded and clears
        // prgCB, so polling stops. Update runs only while this object is active.
        prgCB = () =>
        {
            float prg = sceneAsync.progress;
            this.SetProgress(prg);
            if (prg == 1)
            {
                loaded?.Invoke();
                this.prgCB = null;
                sceneAsync = null;
            }
        };
        
    }
    void Update()
    {
        prgCB?.Invoke();
    }

    private void SetProgress(float prg)
    {
        
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
