/*
 * Splash pieces fly outward from the world origin while turning toward a random z angle, and all
 * of them start together once StartAnim sets a shared static flag.
 */
using System;
using UnityEngine;

public class SplashPieceScript : MonoBehaviour
{
    private Vector3 targetRot;
    private Vector3 moveVector;
    private float rotSpeed;
    /// <summary>
    /// Static, so one StartAnim call starts every piece; nothing in this class sets it back to
    /// false.
    /// </summary>
    private static bool doAnimate = false;
    private float timer;

    // Start is called before the first frame update
    void Start()
    {
        moveVector = new Vector3(transform.position.x, transform.position.y, 0);
        // Direction from the origin to the piece's start position, with length 2; a piece that
        // starts at the origin gets a zero vector and never moves.
        moveVector = moveVector.normalized * 2f;

        targetRot = new Vector3(0f, 0f, UnityEngine.Random.Range(0f, 270f));
        rotSpeed = UnityEngine.Random.Range(10f, 50f);
    }


    public static void StartAnim()
    {
        doAnimate = true;
    }

    // Update is called once per frame
    public void Update()
    {
        if(doAnimate)
        {
            transform.eulerAngles = Vector3.MoveTowards(transform.eulerAngles, targetRot, rotSpeed * Time.deltaTime);
            // Timer grows every frame, so each frame's step gets larger: after one second the
            // timer is 0.025 and each step is 0.05 units.
            timer += Time.deltaTime * 0.025f;
            transform.position += moveVector * timer;
        }
    }
}
