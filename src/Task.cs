using UnityEngine;

public class Task : MonoBehaviour
{
    public TaskType taskType;
    public float startTime;
    public float dueTime;
    public float timeLeft { get { return dueTime - Time.time; } }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnComplete()//Сработает только в случае выполнения задания.
    {

    }
}
