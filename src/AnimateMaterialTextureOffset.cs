/*
 * Scrolls a texture on one of this renderer's materials at a constant rate. Start puts a new copy
 * of the chosen material into its slot and reads its starting offset. Each Update then adds the
 * configured rate and writes the new offset back.
 */
using UnityEngine;

[RequireComponent (typeof (Renderer))]
public class AnimateMaterialTextureOffset : MonoBehaviour {
	[SerializeField]private int targetMaterial;
	[SerializeField] private string property = "_MainTex";
	[SerializeField] private Vector2 offset = Vector2.zero;
	
	Renderer cachedRenderer;
	
	//texture offset that we calculate every frame from initial value
	Vector2 currentOffset;
	
	void Start(){
		cachedRenderer = GetComponent<Renderer>();
		Material[] materials = cachedRenderer.materials;
		// targetMaterial must be a valid index into the renderer's materials. The whole array is
		// assigned back so the renderer uses the new copy.
		materials[targetMaterial] = new Material(materials[targetMaterial]);
		cachedRenderer.materials = materials;
		currentOffset = cachedRenderer.materials[targetMaterial].GetTextureOffset(property);
	}
	
	void Update(){
		//calculate offset from the initial value
		currentOffset += offset*Time.deltaTime;
		
		cachedRenderer.materials[targetMaterial].SetTextureOffset(property,currentOffset);
	}
	
}
