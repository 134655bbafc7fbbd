/*
 * When the scene starts on level 1 or 3 through 8, every object in slide is hidden; on other
 * levels, such as 2, they keep their scene state.
 */
using UnityEngine;

public class CanvasPanel : MonoBehaviour
{
    public GameObject[] slide;
    
    void Start()
    {
        if(GameManager.Instance.CurrentLevel == 1 || GameManager.Instance.CurrentLevel == 3 || GameManager.Instance.CurrentLevel == 4
        || GameManager.Instance.CurrentLevel == 5 || GameManager.Instance.CurrentLevel == 6 ||
        GameManager.Instance.CurrentLevel == 7 || GameManager.Instance.CurrentLevel == 8)
        {
            for(int i = 0; i < slide.Length; i++)
            {
                 slide[i].SetActive(false);
            }
           
        }
       
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
