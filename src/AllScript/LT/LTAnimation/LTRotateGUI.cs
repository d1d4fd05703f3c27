/*
 * Spins this object's transform about Axis by Speed degrees per second, either freely or until it
 * reaches a target angle. RotateTo and RotateToAtLeastRound switch to targeted mode and clear the
 * progress counter rotatedAngle. RotateFree returns to free spinning at the speed captured in
 * Awake, and OnEnable restarts from angle 0 in free mode. Update adds the step, wraps angle into
 * 0..maxAngle, and in targeted mode stops by zeroing Speed and snapping angle to toAngle.
 */
using UnityEngine;
    public class LTRotateGUI : MonoBehaviour {

        public float Speed = 100;
        public Vector3 Axis = Vector3.forward;

        public float angle = 0;

        float origSpeed = 0;

        float toAngle = 0;

        bool freeRot = true;
        bool greater = false;

        float rotatedAngle = 0;

        float maxAngle = 360;

        void Awake() {
            origSpeed = Speed;
            maxAngle = 360;
        }

        public void RotateFree() {

            freeRot = true;
            Speed = origSpeed;
            maxAngle = 360;
           
        }

        public void RotateTo(float angle) {
            RotateTo( angle, Speed);
        }

        public void RotateTo(float angle, float newSpeed) {
            
            freeRot = false;
            toAngle = angle;
            Speed = newSpeed;
            rotatedAngle = 0;
            maxAngle = 360;
            // When the current angle already lies past the target in the direction of travel,
            // greater is set and Update skips the stop test until rotatedAngle falls below toAngle
            // (or above it for negative speed).
            if (Speed > 0 && this.angle > toAngle || Speed < 0 && this.angle < toAngle) {
                greater = true;
            }
        }



        public float RotateToAtLeastRound(float _angle, float newSpeed) {

            freeRot = false;
            toAngle = _angle;
            Speed = newSpeed;
            rotatedAngle = 0;

            // Targets under 180 are pushed one turn further, e.g. 90 becomes 450, and maxAngle
            // rises to 720 so angle can climb past 360 without wrapping; the caller gets this
            // adjusted target back.
            if (toAngle < 180) {
                toAngle += 360;
                maxAngle = 360 + 360;
            }

            greater = false;
            return toAngle;
        }

        void OnEnable() {
            angle = 0;
            toAngle = 0;
            freeRot = true;
            Speed = origSpeed;
        }

        void Update() {


            float dif = Speed * Time.deltaTime;

            angle += dif;

            
            // A negative angle wraps to 360, and one above maxAngle wraps to 0.
            if(angle < 0)
                angle = 360;
            if(angle > maxAngle)
                angle = 0;


            if (!freeRot) {

                if (greater) {
                    if (Speed > 0 && rotatedAngle < toAngle || Speed < 0 && rotatedAngle > toAngle)
                        greater = false;
                } else {
                    // The stop test uses rotatedAngle, the distance moved since the last RotateTo,
                    // not the displayed angle.
                    if (Speed > 0 && rotatedAngle >= toAngle || Speed < 0 && rotatedAngle <= toAngle) {
                        Speed = 0;
                        angle = toAngle;
                    }
                }

                // rotatedAngle grows after the test, so the stop lands on the frame after the
                // crossing.
                rotatedAngle += dif;

            }

            transform.localRotation = Quaternion.AngleAxis(angle, Axis);

        }
    }
