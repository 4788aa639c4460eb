/*
 * List item for one food type with a nine-slot tool array; DesItem destroys its own GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class FoodItem :MonoBehaviour
{
    public FoodType type;
    public GameTool[] Tools=new GameTool[9];
 
    void Start()
    {
        Init();
    }


    private void Init()
    {
    }


    public void DesItem()
    {
        Destroy(this.gameObject);
    }
}
