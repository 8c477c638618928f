// Stand-in for Unity's UnityEngine (the engine is not rebuilt): renderers, materials and particle systems as plain data holders (nothing is drawn).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class MaterialPropertyBlock
    {
        internal readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public void SetColor(string name, Color value)
        {
            colors[name] = value;
        }
    }

    public class Renderer : Component
    {
        public int sortingOrder;
        public Material[] sharedMaterials = new Material[] { new Material() };
        readonly MaterialPropertyBlock block = new MaterialPropertyBlock();

        // the renderer keeps a copy of the block's values
        public void SetPropertyBlock(MaterialPropertyBlock properties)
        {
            block.colors.Clear();
            foreach (KeyValuePair<string, Color> kv in properties.colors)
            {
                block.colors[kv.Key] = kv.Value;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    // added with every ParticleSystem (AddComponent), as in Unity
    public class ParticleSystemRenderer : Renderer
    {
    }

    public class ParticleSystem : Component
    {
        // seconds simulated so far
        public float time;
        public float startSize = 1f;

        public void Simulate(float t, bool withChildren, bool restart)
        {
            time = restart ? t : time + t;
            if (withChildren)
            {
                foreach (Transform child in transform.children)
                {
                    foreach (ParticleSystem ps in child.GetComponentsInChildren<ParticleSystem>())
                    {
                        ps.time = restart ? t : ps.time + t;
                    }
                }
            }
        }
    }
}
