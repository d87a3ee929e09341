// Stand-in for the Unity engine's UI components and scene manager.
using System;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : MonoBehaviour
    {
        /// <summary>
        /// Any value is kept here, whereas Unity's Image clamps fillAmount to 0..1.
        /// </summary>
        public float fillAmount = 1;
        public Sprite sprite;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Slider : MonoBehaviour
    {
        float _value, _min, _max = 1;
        public float minValue { get => _min; set { _min = value; this.value = _value; } }
        public float maxValue { get => _max; set { _max = value; this.value = _value; } }
        public float value { get => _value; set => _value = value < _min ? _min : value > _max ? _max : value; }
    }

    public class Toggle : MonoBehaviour
    {
        public bool isOn;
        public void SetIsOnWithoutNotify(bool value) => isOn = value;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
        public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.LoadSceneAsync(sceneName);
        public static Scene GetActiveScene() => new Scene { name = Engine.ActiveScene };
    }
}
