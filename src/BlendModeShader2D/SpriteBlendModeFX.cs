using UnityEngine;

namespace BlendModeShader2D {

	[RequireComponent(typeof(SpriteRenderer))]
	public class SpriteBlendModeFX : BlendModeFX {

		//Sprite Renderer component reference.
		private SpriteRenderer _spriteRenderer;
		/// <summary>
		/// Adds a SpriteRenderer if none is found, even though RequireComponent normally supplies
		/// one.
		/// </summary>
		public SpriteRenderer spriteRenderer {
			get {
				if(_spriteRenderer != null) return _spriteRenderer;

				var component = GetComponent<SpriteRenderer>();

				if(component != null) 
					_spriteRenderer = component;
				else
					_spriteRenderer = gameObject.AddComponent<SpriteRenderer>();

				// _spriteRenderer is assigned first, so mainColor reads this renderer's colour and
				// does not re-enter this getter.
				_spriteRenderer.color = mainColor;

				return _spriteRenderer;
			}
		}

		//Edit the Sprite's tint color.
		public Color mainColor {
			get { 
				return spriteRenderer.color;
			}
			set { 
				if(spriteRenderer.color != value) 
					spriteRenderer.color = value;
			}
		}

		/// <summary>
		/// Paired with OnDisable so a disabled component no longer handles material changes.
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
		/// base.Start finishes before the material is first applied to the renderer.
		/// </summary>
		protected override void Start() {
			base.Start();
			UpdateMaterial();
		}

		//Method linked to OnMaterialChange delegate.
		public void UpdateMaterial() {
			spriteRenderer.material = blendModeMaterial;
		}

	}
}
