using UnityEngine;
using UnityEngine.UI;

namespace BlendModeShader2D {

	[RequireComponent(typeof(Image))]
	public class ImageBlendModeFX : BlendModeFX {

		//UI Image component reference.
		private Image _image;
		/// <summary>
		/// Adds an Image if none is found, even though RequireComponent normally supplies one.
		/// </summary>
		public Image image {
			get {
				if(_image != null) return _image;

				var component = GetComponent<Image>();

				if(component != null) 
					_image = component;
				else
					_image = gameObject.AddComponent<Image>();

				// _image is set before this line, so mainColor reads this same Image and does not
				// recurse back into the getter.
				_image.color = mainColor;

				return _image;
			}
		}

		//Edit the Image's tint color.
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
		/// Paired with OnDisable so a disabled component stops receiving material changes.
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
		/// base.Start runs before the first material assignment.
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
