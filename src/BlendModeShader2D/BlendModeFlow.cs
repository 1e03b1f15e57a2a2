using UnityEngine;

namespace BlendModeShader2D {

	[ExecuteInEditMode] //Remove this if you don't want the effect to be seen in Edit mode.
	public class BlendModeFlow : MonoBehaviour {

		//Speed of the Flow.
		public Vector2 flowSpeed = Vector2.one;

		//Link to parent BlendModeFX component.
		private BlendModeFX _blendModeFx;

		/// <summary>
		/// Lazily cached. If no BlendModeFX is on this object, the lookup runs again on every
		/// access.
		/// </summary>
		public BlendModeFX blendModeFX {
			get {
				if(_blendModeFx == null) 
					_blendModeFx = GetComponent<BlendModeFX>();
				return _blendModeFx;
			}
		}

		//Moving the effectTextureOffset every frame, by the flowSpeed amount.
		private void Update() {
			// Scaled by deltaTime, so the speed does not depend on frame rate. For example,
			// flowSpeed (1,1) at 60 fps moves the offset by about 0.0167 per frame against the
			// flow direction.
			blendModeFX.effectTextureOffset -= Time.deltaTime * flowSpeed;
		}
	}
}
