// Stand-in for the Unity engine: UnityEngine.UI, UnityEngine.EventSystems, UnityEngine.Events and
// UnityEngine.SceneManagement, with what the scripts and the example call. No layout, no drawing.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg0) { foreach (var call in listeners.ToArray()) call(arg0); }
    }
}

namespace UnityEngine.UI
{
    // As in Unity, a destroyed Text can't be written.
    public class Text : Behaviour
    {
        string content = "";
        public string text
        {
            get => content;
            set => content = destroyed ? throw new MissingReferenceException("The object of type 'Text' has been destroyed but you are still trying to access it.") : value;
        }
    }

    public class InputField : Behaviour
    {
        public string text { get; set; } = "";
    }

    // Kept in 0..1; a change raises onValueChanged.
    public class Slider : Behaviour
    {
        float current;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
        public float value
        {
            get => current;
            set
            {
                value = System.Math.Clamp(value, 0f, 1f);
                if (value == current) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
        public void SetValueWithoutNotify(float input) => current = System.Math.Clamp(input, 0f, 1f);
    }

    // The stand-in's Scrollbar keeps its value as a Slider does.
    public class Scrollbar : Slider { }

    public class ScrollRect : Behaviour
    {
        public float horizontalNormalizedPosition { get; set; }
    }

    public class ToggleGroup : Behaviour
    {
        internal readonly List<Toggle> toggles = new List<Toggle>();
    }

    public class Toggle : Behaviour
    {
        bool on;
        ToggleGroup toggleGroup;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        public ToggleGroup group
        {
            get => toggleGroup;
            set { toggleGroup?.toggles.Remove(this); toggleGroup = value; value?.toggles.Add(this); }
        }
        public bool isOn
        {
            get => on;
            set
            {
                // A toggle that is the only one on in its group can be switched off in this stub,
                // which has no allowSwitchOff; Unity keeps such a toggle on unless the group's
                // allowSwitchOff is set.
                if (on == value) return;
                on = value;
                if (on && group != null) foreach (var other in group.toggles.Where(t => t != this)) other.isOn = false;
                onValueChanged.Invoke(on);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position { get; set; }
        public Camera enterEventCamera { get; set; }
    }

    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        static Scene active;
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() => active;

        // Destroys every object not kept across scenes, then lets the host build the named scene.
        public static void LoadScene(string sceneName)
        {
            // Unity finishes LoadScene on the next frame, but this stub destroys the old root
            // objects, swaps the active scene and raises sceneLoaded before the call returns.
            foreach (var g in Engine.Objects.Where(g => g.live && g.transform.parent == null && !g.kept)) Engine.Destroy(g);
            active = new Scene { name = sceneName };
            Engine.loading = true;
            try { sceneLoaded?.Invoke(active, LoadSceneMode.Single); }
            finally { Engine.loading = false; }
            Engine.WakeAll();
        }
    }
}
