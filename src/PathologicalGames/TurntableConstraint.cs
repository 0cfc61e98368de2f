/*
 * Spins the object about its own Y axis by a fixed step on every constraint update. When enabled
 * in play mode, it can first turn the object to a random yaw.
 */
using UnityEngine;

namespace PathologicalGames {
    [AddComponentMenu("Path-o-logical/UnityConstraints/Constraint - Turntable")]
    public class TurntableConstraint : ConstraintFrameworkBaseClass {
        
        public bool		randomStart;
        
        public float		speed			= 1.0f;
        
        //
        //	Unity Methods
        //
        protected override void OnEnable () {
            base.OnEnable();
            
            // The random start applies only in play mode, so enabling the component in the editor
            // does not turn the object.
            if (Application.isPlaying) {
                if (randomStart) {
                    transform.Rotate(0f, Random.value * 360f, 0f);
                }
            }
        }
        
        //
        // Protected/Private Functions
        // 
        
        protected override void OnConstraintUpdate () {
            // speed is added as degrees per update call and is not scaled by frame time.
            transform.Rotate(0f, speed, 0f);
        }
    }
}
