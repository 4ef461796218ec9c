using UnityEngine;

/// <summary>
/// Placeholder component whose Start and Update are empty, so attaching it changes nothing.
/// </summary>
public class LoaderSceneTest : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
      
    }

    // Update is called once per frame
    void Update()
    {

    }
}
