/*
 * Keeps the camera trailing a target vertically and holds a high-score effect just above the
 * camera. Start records the vertical gap between target and camera. While the game is not stopped,
 * each physics step SmoothFollow moves toward the target's height while keeping that gap. Update
 * keeps any spawned effect pinned half a unit above the camera.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraMove : MonoBehaviour
{
    public GameObject effectScore;
    public Transform target;
    public Vector3 relativePosition;
    public GameObject highScore_FX;
    private Transform followTarget;
    private Vector3 nextFramePosition;

    public void Awake()
    {
    }

    public void Start()
    {
        this.relativePosition.y = this.target.transform.position.y - base.transform.position.y;
    }

    public void FixedUpdate()
    {
        if (!PlayerMove.gameStop)
        {
            this.SmoothFollow();
        }
    }

    public void OpenHighScore()
    {
        this.highScore_FX = CFX_SpawnSystem.GetNextObject(this.effectScore, true);
        this.highScore_FX.transform.position = new Vector3(0f, base.transform.position.y + 0.5f, 0f);
    }

    public void SmoothFollow()
    {
        // The blend factor is 20 × deltaTime, so with a 0.02 s step the camera closes 40% of the
        // remaining distance each step.
        this.nextFramePosition = Vector3.Lerp(base.transform.position, this.target.position, 20f * Time.deltaTime);
        Vector3 position = base.gameObject.transform.position;
        position.y = this.nextFramePosition.y - this.relativePosition.y;
        base.gameObject.transform.position = position;
    }

    public void Update()
    {
        if (this.highScore_FX != null)
        {
            this.highScore_FX.transform.position = new Vector3(0f, base.transform.position.y + 0.5f, 0f);
        }
    }
}
