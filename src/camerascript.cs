using UnityEngine;

public class camerascript : MonoBehaviour
{
    public GameObject boi;

    private Vector3 almostBoi;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Follows the target's x and y with a 0.8 upward offset, keeping its own z so the view
        // depth stays fixed.
        almostBoi.Set(boi.transform.position.x, boi.transform.position.y + 0.8f, transform.position.z);
        gameObject.transform.SetPositionAndRotation(almostBoi, transform.rotation);
    }
}
