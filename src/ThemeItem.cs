/*
 * Holds a theme type and a nine-slot GameTool array; DesItem destroys its own GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class ThemeItem : MonoBehaviour
{
    public ThemeType type;
    public GameTool[] Tools = new GameTool[9];

    void Start()
    {
        Init();
    }

    private void Init()
    {
    }

    public void DesItem()
    {
        Object.Destroy(gameObject);
    }
}
