// Stand-in for the Simple Waypoint System's path mover: moves its object through its waypoints at its
// speed, and at the last one invokes its end-of-path event.
using UnityEngine;
using UnityEngine.Events;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        public Transform[] waypoints;
        public float speed = 5f;
        public bool onStart;
        public UnityEvent endOfPath = new UnityEvent();

        int next;
        bool moving;
        bool paused;
        float pauseLeft;

        void Start()
        {
            if (onStart)
                StartMove();
        }

        public void StartMove()
        {
            transform.position = waypoints[0].position;
            next = 1;
            moving = true;
            paused = false;
        }

        public void Stop()
        {
            moving = false;
            paused = false;
        }

        /// <summary>Pauses for the given seconds; 0 waits for Resume.</summary>
        public void Pause(float seconds = 0f)
        {
            paused = true;
            pauseLeft = seconds;
        }

        public void Resume()
        {
            paused = false;
        }

        public void ChangeSpeed(float value)
        {
            speed = value;
        }

        void Update()
        {
            if (!moving)
                return;
            if (paused)
            {
                if (pauseLeft <= 0f)
                    return;
                pauseLeft -= Time.deltaTime;
                if (pauseLeft > 0f)
                    return;
                paused = false;
            }
            if (next >= waypoints.Length)
            {
                moving = false;
                endOfPath.Invoke();
                return;
            }
            // Moves in straight lines from waypoint to waypoint, where splineMove can follow a
            // curved path through them.
            Vector3 target = waypoints[next].position;
            transform.LookAt(target);
            Vector3 moved = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
            transform.position = moved;
            if (moved == target)
                next++;
        }
    }
}
