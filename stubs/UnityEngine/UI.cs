// Stand-in for the engine's UI, EventSystems, TextMeshPro and Localization packages, and for the
// platform SDK's save storage (YG): only the members that the market scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Slider : Behaviour
    {
        public float minValue;
        public float maxValue = 1;
        [SerializeField] private float currentValue;
        public float value
        {
            get => currentValue;
            set => currentValue = Math.Max(minValue, Math.Min(maxValue, value));
        }
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public UnityEvent onClick;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 delta;
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text;
    }
}

namespace UnityEngine.Localization
{
    [Serializable]
    public class LocalizedString
    {
        public string TableEntryReference;
        public string GetLocalizedString() =>
            Settings.LocalizationSettings.StringTable.TryGetValue(TableEntryReference, out string text) ? text : TableEntryReference;
    }
}

namespace UnityEngine.Localization.Settings
{
    public static class LocalizationSettings
    {
        // The string table that the scene fills: key to text in the selected language.
        public static Dictionary<string, string> StringTable = new Dictionary<string, string>();
    }
}

namespace YG
{
    // The platform's save storage: one saved JSON text in the file named by MARKET_SAVE.
    public static class SaveStorage
    {
        private static string FilePath => Environment.GetEnvironmentVariable("MARKET_SAVE") ?? "market-save.json";
        public static string Load() => File.Exists(FilePath) ? File.ReadAllText(FilePath) : null;
        public static void Write(string json) => File.WriteAllText(FilePath, json);
    }
}
