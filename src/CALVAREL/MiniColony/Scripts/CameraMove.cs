using System;
using UnityEngine;

[Serializable]
public class CameraMove : MonoBehaviour
{
    public GameObject effectScore;
    public Transform target;
    public Vector3 relativePosition;
    public GameObject higthScore_FX;
    private Transform followTarget;
    private Vector3 nextFramePosition;

    public CameraMove()
    {
    }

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
        this.higthScore_FX = CFX_SpawnSystem.GetNextObject(this.effectScore, true);
        this.higthScore_FX.transform.position = new Vector3(0f, base.transform.position.y + 0.5f, 0f);
    }

    public void SmoothFollow()
    {
        this.nextFramePosition = Vector3.Lerp(base.transform.position, this.target.position, 20f * Time.deltaTime);
        float num = this.nextFramePosition.y - this.relativePosition.y;
        Vector3 vector1 = base.gameObject.transform.position;
        vector1.y = num;
        base.gameObject.transform.position = vector1;
    }

    public void Update()
    {
        if (this.higthScore_FX != null)
        {
            this.higthScore_FX.transform.position = new Vector3(0f, base.transform.position.y + 0.5f, 0f);
        }
    }
}
