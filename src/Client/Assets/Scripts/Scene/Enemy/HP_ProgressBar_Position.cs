using UnityEngine;

public class HP_ProgressBar_Position : MonoBehaviour {
    // Use this for initialization
    void Awake()
    {
    }
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
    void FixedUpdate()
    {

    }
}
