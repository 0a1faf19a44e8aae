/*
 * Applies a skin's body and eye materials to chosen material slots on renderers, and switches the
 * animator between its menu and game controllers.
 */
using UnityEngine;

public class CharacterCustomizer : MonoBehaviour
{
    [SerializeField, Header("Material Targets")] private MaterialTarget body;
    [SerializeField] private MaterialTarget eye;

    [SerializeField, Header("Animation")]
    private Animator animator;
    [SerializeField] private RuntimeAnimatorController menuAnimationController;
    [SerializeField] private RuntimeAnimatorController gameAnimationController;

    public void SetSkin(CharacterSkin skin)
    {
        // A null skin leaves the current materials in place; a null renderer or material skips
        // only that target.
        if (null != skin)
        {
            SetMaterial(this.body, skin.BodyMaterial);
            SetMaterial(this.eye, skin.EyeMaterial);
        }
    }

    private void SetMaterial(MaterialTarget target, Material mat)
    {
        if (null != target &&
            null != target.renderer &&
            null != mat)
        {
            // Renderer.materials returns a copy, so the slot is changed in the array and the whole
            // array is assigned back. materialIdx must be a valid slot index for that renderer.
            var mats = target.renderer.materials;
            mats[target.materialIdx] = mat;
            target.renderer.materials = mats;
        }
    }

    public void SetMenuAnimation()
    {
        this.animator.runtimeAnimatorController = this.menuAnimationController;
    }

    public void SetGameAnimation()
    {
        this.animator.runtimeAnimatorController = this.gameAnimationController;
    }

    [System.Serializable]
    public class MaterialTarget
    {
        public Renderer renderer;
        public int materialIdx;
    }
}
