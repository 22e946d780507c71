using UnityEngine;
using UnityEngine.UI;

public class WriteText : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Needs a Text component on the same object; the lookup runs on every call.
    /// </summary>
    public void ChangeMessageTo(string message)
    {
        this.GetComponent<Text>().text = message;
    }
}
