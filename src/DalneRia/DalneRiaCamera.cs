/*
 * Eases the camera between two poses, sharing the from, to and progress fields between the public
 * calls and Update. MoveToTarget and ResumeOrbit both go through Fly, which resets progress to 0.
 * A flight started mid-flight therefore begins from wherever the camera is at that moment. Only a
 * flight with a null target restores the orbit state when it ends.
 */
using System;
using UnityEngine;

namespace DalneRia
{
    /// <summary>
    /// Flies the mission camera to a view's camera position and back to the orbit view. The orbit
    /// script on the camera, if any, is off while the camera is away from the orbit view.
    /// ZoomStarted and ZoomFinished bracket every flight; the return to the orbit reports no
    /// target.
    /// </summary>
    public class DalneRiaCamera : MonoBehaviour
    {
        public float moveTime = 0.75f;

        private Vector3 _orbitPosition;
        private Quaternion _orbitRotation;
        private bool _inOrbit = true;
        private Vector3 _fromPosition;
        private Quaternion _fromRotation;
        private Vector3 _toPosition;
        private Quaternion _toRotation;
        private Transform _target;
        private float _progress = 1f;

        public event Action<Transform> ZoomStarted;
        public event Action<Transform> ZoomFinished;

        public bool Moving
        {
            get { return _progress < 1f; }
        }

        public void MoveToTarget(Transform target)
        {
            // Only the first move away from the orbit saves its pose. Later target-to-target moves
            // keep that pose, so ResumeOrbit returns to where orbiting stopped.
            if (_inOrbit)
            {
                _orbitPosition = transform.position;
                _orbitRotation = transform.rotation;
                _inOrbit = false;
                SetOrbitEnabled(false);
            }
            Fly(target, target.position, target.rotation);
        }

        public void ResumeOrbit()
        {
            // There is nothing to return to, so no flight starts and ZoomStarted is not raised.
            if (_inOrbit)
            {
                return;
            }
            Fly(null, _orbitPosition, _orbitRotation);
        }

        private void Fly(Transform target, Vector3 position, Quaternion rotation)
        {
            _target = target;
            _fromPosition = transform.position;
            _fromRotation = transform.rotation;
            _toPosition = position;
            _toRotation = rotation;
            _progress = 0f;
            if (ZoomStarted != null)
            {
                ZoomStarted(target);
            }
        }

        private void Update()
        {
            if (!Moving)
            {
                return;
            }
            // A moveTime of 0 or less finishes in a single frame instead of dividing by zero. With
            // moveTime 0.75 at 60 fps, each frame adds about 0.022, so a flight takes about 45
            // frames.
            _progress = moveTime > 0f ? Mathf.Min(1f, _progress + Time.deltaTime / moveTime) : 1f;
            float t = Mathf.SmoothStep(0f, 1f, _progress);
            transform.position = Vector3.Lerp(_fromPosition, _toPosition, t);
            transform.rotation = Quaternion.Slerp(_fromRotation, _toRotation, t);
            // The arrival handling below runs once, on the frame that progress reaches 1.
            if (Moving)
            {
                return;
            }
            // A null target marks the return flight. _inOrbit stays false until arrival, so a
            // MoveToTarget during the return does not overwrite the saved orbit pose.
            if (_target == null)
            {
                _inOrbit = true;
                SetOrbitEnabled(true);
            }
            if (ZoomFinished != null)
            {
                ZoomFinished(_target);
            }
        }

        private void SetOrbitEnabled(bool value)
        {
            SimplifiedCameraOrbit orbit = GetComponent<SimplifiedCameraOrbit>();
            if (orbit != null)
            {
                orbit.enabled = value;
            }
        }
    }
}
