/*
 * Re-resolves the shader of every shared material on this object and its child renderers by name,
 * preferring a variant whose name ends in "ForUI" and otherwise looking the same name up again.
 */
using UnityEngine;

/// <summary>
/// Loads the UI shader again.
/// </summary>
public class LoadUIShaderAgain : MonoBehaviour
{
    void Start()
    {
        Renderer[] renders = gameObject.GetComponentsInChildren<Renderer>();
        for (int i = 0; i < renders.Length; i++)
        {
            for (int j = 0; j < renders[i].sharedMaterials.Length; j++)
            {
                string shaderName = renders[i].sharedMaterials[j].shader.name;
                if (Shader.Find(shaderName + "ForUI") != null)
                {
                    renders[i].sharedMaterials[j].shader = Shader.Find(shaderName + "ForUI");
                }
                else
                {
                    renders[i].sharedMaterials[j].shader = Shader.Find(shaderName);
                }
            }
        }
    }

    void Update()
    {
        // This runs on the first frame after Start, so the shader swap happens once per instance
        // and the component then removes itself.
        Destroy(this);
    }
}
