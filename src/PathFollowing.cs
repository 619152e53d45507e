/*
 * Moves the object along the direct children of path at constant speed maxSpeed, with t as
 * progress from 0 to 1. Rotation is restored to its Start value every frame. An Animation
 * component, if present, gets its "Take 001" clip start time and speed set.
 */
using UnityEngine;

public class PathFollowing : MonoBehaviour {

    public bool loop = true;
    public Transform path;
    public float smoothness = 600;
    public float maxSpeed = 10f;
        
    public float animationStartTime = 0.0f;
    public float  animationSpeed = 1.0f;
    protected Transform[] pathPoints;

    protected float t = 0.0f;

    protected Quaternion sr;    

    protected virtual void Start()
    {
        if (path == null)
        {            
            return;
        }
        
        if(GetComponent<Animation>() != null)
        {
            GetComponent<Animation>()["Take 001"].time = animationStartTime;
            GetComponent<Animation>()["Take 001"].speed = animationSpeed;
        }
        
        sr = transform.rotation;
        // pp includes path itself first, so a flat path with 3 children gives pp.Length 4. Looping
        // then fills A, B, C, A, using pp[1] as the first child; non-looping fills A, B, C.
        Transform[] pp = path.GetComponentsInChildren<Transform>();
        if (loop)
            pathPoints = new Transform[pp.Length];
        else
            pathPoints = new Transform[pp.Length - 1];
        int index = 0;        
        foreach(Transform p in path)
        {         
            pathPoints[index++] = p;
        }

        if (loop)
        {
            pathPoints[index++] = path.GetComponentsInChildren<Transform>()[1];
        }

        
    }

    protected virtual void Update()
    {
        if (path == null)
            return;

        if (!loop && t >= 1.0f)
            return;
        
        if (pathPoints == null)
        {
            Debug.Log("null");
        }
        
        

        transform.rotation = sr;

        float length = 0;
        for (int i = 1; i < pathPoints.Length; i++)
            length += Vector3.Distance(pathPoints[i - 1].position, pathPoints[i].position);
        // t grows by distance over total length; e.g. maxSpeed 10, deltaTime 0.02 and length 50
        // add 0.004 per frame, so a pass takes 250 frames. A zero length sets t to 1.
        t = length > 0 ? t + maxSpeed * Time.deltaTime / length : 1.0f;
        float along = Mathf.Clamp01(t) * length;
        // Subtracts segment lengths until along fits one; e.g. segments 20 and 30 with along 25
        // land in the second at fraction 5/30. The last segment takes any remainder.
        for (int i = 1; i < pathPoints.Length; i++)
        {
            float segment = Vector3.Distance(pathPoints[i - 1].position, pathPoints[i].position);
            if (along <= segment || i == pathPoints.Length - 1)
            {
                transform.position = Vector3.Lerp(pathPoints[i - 1].position, pathPoints[i].position, segment > 0 ? along / segment : 1);
                break;
            }
            along -= segment;
        }

        if (loop && t >= 1.0f)
            t = 0;
    }
}
