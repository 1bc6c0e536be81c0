using UnityEngine;
using UnityEngine.SceneManagement;

namespace OBTAVEL_Prototype
{
    /// <summary>
    /// Switches scenes and lives across them; once a scene is loaded the music follows it.
    /// </summary>
    public class SceneLoader : MonoBehaviour
    {
        public enum TransitionMethod
        {
            Default
        }

        public static SceneLoader Instance;

        void Awake()
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            SceneManager.sceneLoaded += OnSceneLoaded;
        }

        void OnDestroy()
        {
            SceneManager.sceneLoaded -= OnSceneLoaded;
        }

        public void SwitchToScene(Scenes scene)
        {
            SwitchToScene(scene, TransitionMethod.Default, -1, LoadSceneMode.Single);
        }

        /// <summary>
        /// Default loads at once, so transitionTime (-1: the method's own) is not used by it.
        /// </summary>
        public void SwitchToScene(Scenes scene, TransitionMethod method, int transitionTime, LoadSceneMode mode)
        {
            SceneManager.LoadScene(scene.ToString(), mode);
        }

        public Scenes GetCurrentScene()
        {
            return (Scenes)System.Enum.Parse(typeof(Scenes), SceneManager.GetActiveScene().name);
        }

        // The new scene is active here, so BackMusic finds its track by the new name.
        void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            if (BackMusic.Instance != null)
                BackMusic.Instance.ChangeBackgroundMusic();
        }
    }
}
