// Stand-in for Unity's UnityEngine (the engine is not rebuilt): Camera, with Camera.main made on demand.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        static Camera main_;

        // half the height of the view in world units (orthographic camera)
        public float orthographicSize = 5f;

        // pixels from the bottom left of the screen; z: distance in front of the camera
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 d = position - transform.position;
            float halfH = Screen.height / 2f;
            float halfW = Screen.width / 2f;
            return new Vector3(halfW + d.x / orthographicSize * halfH, halfH + d.y / orthographicSize * halfH, d.z);
        }

        // the first active camera tagged MainCamera; a "Main Camera" object is created when there is none
        public static Camera main
        {
            get
            {
                if (main_ != null && main_.gameObject.activeInHierarchy && main_.gameObject.tag == "MainCamera")
                {
                    return main_;
                }
                foreach (GameObject go in Engine.sceneObjects)
                {
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && go.tag == "MainCamera" && go.activeInHierarchy)
                    {
                        main_ = c;
                        return c;
                    }
                }
                GameObject cam = new GameObject("Main Camera");
                cam.tag = "MainCamera";
                cam.transform.localPosition = new Vector3(0, 0, -10);
                main_ = cam.AddComponent<Camera>();
                return main_;
            }
        }
    }
}
