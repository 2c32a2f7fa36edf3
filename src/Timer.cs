/*
 * Runs delayed and repeating callbacks from Update. Adding, cancelling and clearing tasks are each
 * deferred to the end of the frame by a coroutine, so the list does not change while Update walks
 * it. OnDisable empties the list at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Timer : MonoBehaviour
{
    public class Task
    {
        public bool isLoop;

        public float delay;

        public Action func;

        /// <summary>
        /// Time built up toward the next firing.
        /// </summary>
        public float crtTime;
    }

    readonly List<Task> tasks = new List<Task>();

    void OnDisable()
    {
        tasks.Clear();
    }

    public Task Once(Action func, float delay)
    {
        Task task = new Task()
        {
            isLoop = false,
            delay = delay,
            crtTime = 0,
            func = func,
        };

        StartCoroutine(AddTask(task));
        return task;
    }

    public Task Loop(Action func, float delay)
    {
        Task task = new Task()
        {
            isLoop = true,
            delay = delay,
            crtTime = 0,
            func = func,
        };

        StartCoroutine(AddTask(task));
        return task;
    }

    public void Cancel(Task task)
    {
        StartCoroutine(CancelTask(task));
    }

    public void Clear()
    {
        StartCoroutine(ClearTask());
    }

    /// <summary>
    /// A new task joins at the end of the frame and starts counting on the next Update.
    /// </summary>
    IEnumerator AddTask(Task task)
    {
        yield return new WaitForEndOfFrame();
        tasks.Add(task);
    }

    IEnumerator CancelTask(Task task)
    {
        yield return new WaitForEndOfFrame();
        tasks.Remove(task);
    }

    IEnumerator ClearTask()
    {
        yield return new WaitForEndOfFrame();
        tasks.Clear();
    }

    void Update()
    {
        // Walking backwards lets a finished one-shot task be removed without skipping the next
        // entry.
        for (int i = tasks.Count - 1; i >= 0; i--)
        {
            var task = tasks[i];
            // A task fires on the first frame where its built-up time plus this frame's time
            // reaches the delay. It fires at most once per frame.
            if (task.crtTime + Time.deltaTime >= task.delay)
            {
                task.func();
                if (!task.isLoop)
                {
                    tasks.Remove(task);
                }
                else
                {
                    // A looping task keeps its overshoot. With delay 1, crtTime 0.98 and dt 0.05,
                    // it fires and restarts at 0.03.
                    task.crtTime += Time.deltaTime - task.delay;
                }
            }
            else
            {
                task.crtTime += Time.deltaTime;
            }
        }
    }
}
