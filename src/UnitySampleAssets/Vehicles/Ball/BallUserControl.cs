/*
 * Reads movement and jump input every frame and passes it to the Ball component on each physics
 * step. When a main camera exists, movement follows the camera's horizontal facing; otherwise it
 * follows the world axes.
 */
using UnitySampleAssets.CrossPlatformInput;
using UnityEngine;

namespace UnitySampleAssets.Vehicles.Ball
{
    public class BallUserControl : MonoBehaviour
    {
        private Ball ball;
        private Vector3 move;
        private Transform cam;
        private Vector3 camForward;
        private bool jump;

        private void Awake()
        {
            ball = GetComponent<Ball>();
            if (Camera.main != null) {
                cam = Camera.main.transform;
            } else {
                Debug.LogWarning(
                    "Warning: no main camera found. Ball needs a Camera tagged \"MainCamera\", for camera-relative controls.");
            }
        }

        private void Update()
        {
            float h = CrossPlatformInputManager.GetAxis("Horizontal");
            float v = CrossPlatformInputManager.GetAxis("Vertical");
            jump = CrossPlatformInputManager.GetButton("Jump");
            if (cam != null) {
                // Zeroing y before normalizing keeps the direction flat: a forward of (0, -0.6,
                // 0.8) becomes (0, 0, 1).
                camForward = Vector3.Scale(cam.forward, new Vector3(1, 0, 1)).normalized;
                // Normalizing makes diagonal input no faster than straight input.
                move = (v*camForward + h*cam.right).normalized;
            } else {
                move = (v*Vector3.forward + h*Vector3.right).normalized;
            }
        }

        private void FixedUpdate()
        {
            ball.Move(move, jump);
            // Clearing the flag keeps one press from firing again on later physics steps that run
            // within the same frame.
            jump = false;
        }
    }
}
