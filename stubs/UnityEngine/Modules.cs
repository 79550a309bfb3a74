// Stand-in for the Unity engine (not Unity's code): the UI, event, navigation, scene, analytics,
// purchasing and social modules that the game calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Button : Behaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();
            public void AddListener(Action call) { listeners.Add(call); }
            public void Invoke() { foreach (Action call in listeners.ToList()) call(); }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}

namespace UnityEngine.AI
{
    /// <summary>Walks its object straight toward the destination at its speed while not stopped.</summary>
    public class NavMeshAgent : MonoBehaviour
    {
        public float speed = 3.5f;
        public bool updatePosition = true;
        public bool isStopped;
        bool hasDestination;
        Vector3 mDestination;

        public Vector3 destination { get { return mDestination; } set { mDestination = value; hasDestination = true; } }
        public float remainingDistance { get { return hasDestination ? Vector3.Distance(transform.position, mDestination) : 0f; } }
        public void Stop() { isStopped = true; }
        public void Resume() { isStopped = false; }

        void Update()
        {
            if (hasDestination && !isStopped && updatePosition)
                transform.position = Vector3.MoveTowards(transform.position, mDestination, speed * Time.deltaTime);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>At the end of the frame every object not kept goes, and the host builds the scene.</summary>
        public static void LoadScene(string sceneName)
        {
            Debug.Log("LoadScene: " + sceneName);
            Engine.sceneToLoad = sceneName;
        }
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        /// <summary>
        /// Only writes the event to the log, where Unity sends it to the analytics service and
        /// returns a result.
        /// </summary>
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData = null)
        {
            Debug.Log("Analytics event: " + customEventName + (eventData == null ? "" : " " + string.Join(", ", eventData.Select(e => e.Key + "=" + e.Value))));
        }

        public static void Transaction(string productId, decimal amount, string currency)
        {
            Debug.Log("Analytics transaction: " + productId + " " + amount + " " + currency);
        }
    }
}

namespace UnityEngine.Purchasing
{
    public class ProductDefinition { public string id; }
    public class ProductMetadata { public decimal localizedPrice; public string isoCurrencyCode; }
    public class Product
    {
        public ProductDefinition definition = new ProductDefinition();
        public ProductMetadata metadata = new ProductMetadata();
    }
}

namespace UnityEngine
{
    /// <summary>The sign-in service's stand-in: a local player, and what was reported to it.</summary>
    public static class Social
    {
        public class LocalUser
        {
            public bool authenticated;
            /// <summary>
            /// Signs in at once and always reports success, where Unity goes through the platform's
            /// social service, which can fail or answer later.
            /// </summary>
            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                Debug.Log("Social: local player signed in");
                callback(true);
            }
        }

        public static LocalUser localUser = new LocalUser();
        /// <summary>Achievement progress and leaderboard scores, by id.</summary>
        public static Dictionary<string, double> achievements = new Dictionary<string, double>();
        public static Dictionary<string, long> scores = new Dictionary<string, long>();

        /// <summary>
        /// Keeps the value in the dictionary above and answers true at once, where Unity passes it
        /// to the platform's service.
        /// </summary>
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            achievements[achievementID] = progress;
            Debug.Log("Social: achievement " + achievementID + " at " + progress + " %");
            callback(true);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            scores[board] = score;
            Debug.Log("Social: score " + score + " on " + board);
            callback(true);
        }

        /// <summary>
        /// Logs the stored values instead of opening a window, as Unity does.
        /// </summary>
        public static void ShowAchievementsUI() { Debug.Log("Social: achievements " + string.Join(", ", achievements.Select(a => a.Key + " " + a.Value + " %"))); }
        public static void ShowLeaderboardUI() { Debug.Log("Social: leaderboard " + string.Join(", ", scores.Select(s => s.Key + " " + s.Value))); }
    }
}

// Imported by StoreHandler.cs and BtnAct_AdsRelated.cs, which use nothing from them.
namespace UnityEngine.Monetization { }
namespace TelbeVio { }
