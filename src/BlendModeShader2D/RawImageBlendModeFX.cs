using UnityEngine;
using UnityEngine.UI;

namespace BlendModeShader2D {

	[RequireComponent(typeof(RawImage))]
	public class RawImageBlendModeFX : BlendModeFX {

		//UI Raw Image component reference.
		private RawImage _rawImage;
		/// <summary>
		/// Adds a RawImage if none is found, even though RequireComponent normally supplies one.
		/// </summary>
		public RawImage image {
			get {
				if(_rawImage != null) return _rawImage;

				var component = GetComponent<RawImage>();

				if(component != null) 
					_rawImage = component;
				else
					_rawImage = gameObject.AddComponent<RawImage>();

				// _rawImage is assigned first, so mainColor reads this same RawImage and does not
				// recurse.
				_rawImage.color = mainColor;

				return _rawImage;
			}
		}

		//Edit the Raw Image's tint color.
		public Color mainColor {
			get { 
				return image.color;
			}
			set { 
				if(image.color != value) 
					image.color = value;
			}
		}

		/// <summary>
		/// Paired with OnDisable so a disabled component is no longer sent material changes.
		/// </summary>
		private void OnEnable() {
			//Subscribe to the OnMaterialChange delegate.
			onMaterialChange += UpdateMaterial;
		} 

		private void OnDisable() {
			//Unsubscribe to the OnMaterialChange delegate.
			onMaterialChange -= UpdateMaterial;
		}

		/// <summary>
		/// Runs base.Start before assigning the material for the first time.
		/// </summary>
		protected override void Start() {
			base.Start();
			UpdateMaterial();
		}

		//Method linked to OnMaterialChange delegate.
		public void UpdateMaterial() {
			image.material = blendModeMaterial;
		}

	}
}
