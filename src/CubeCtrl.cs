using UnityEngine;

public class CubeCtrl : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Moves toward (1,1) over 2 seconds when the scene starts.
        LeanTweenExt.LeanMove(transform, new Vector2(1, 1), 2f);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
