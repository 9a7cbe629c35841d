/*
 * Keeps a progress count and shows it in a Text as current over total, for example "2/5" after two
 * of five nodes.
 */
using UnityEngine;
using UnityEngine.UI;


public class NodeCalculate : MonoBehaviour {

    private static NodeCalculate _instance;
    public int currnum;
    int sum;
    public Text showtext;
    /// <summary>
    /// Found with FindObjectOfType on first access and then cached; this is null if the scene has
    /// no instance.
    /// </summary>
    public static NodeCalculate GetInstance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<NodeCalculate>();
            }
            return _instance;
        }
    }
	// Use this for initialization
	void Start () {
       
        UpdateShowNode();
        
	}


    /// <summary>
    /// Each call raises the total by one and refreshes the label.
    /// </summary>
    public void SumNode()
    {
        sum++;
        UpdateShowNode();
        
    }

    public void NodeChange()
    {
        currnum++;
        UpdateShowNode();
    }

    public void UpdateShowNode()
    {
        showtext.text = currnum + "/" + sum;
    }
	
}
