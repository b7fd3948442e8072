/*
 * Switches between the home and colony screens in two stages. First the leaving side's animator
 * gets Hide; when its Out state exits, the panels and cameras are swapped and the arriving side's
 * animator gets Show. Handlers are attached to that animator's OnEnterBehaviourState behaviours,
 * matched by the names In and Out, and removed once that side's part is done, so repeated trips
 * don't stack subscriptions. Camera zoom clips play on state entry, and Reset stops both camera
 * animations, restores the home field of view and hides the cloud.
 */
using UnityEngine;
using Zenject;

namespace BriroTia
{
    public class HomeToColonyAnimationController : MonoBehaviour {
        /// <summary>
        /// Colony camera bound under the TabCamera.Colony id; only its GameObject is switched on
        /// and off here.
        /// </summary>
        [Inject(Id = TabCamera.Colony)]
        CameraController cameraController;

        [SerializeField] GameObject colonyPanel;
        [SerializeField] GameObject homePanel;
        [SerializeField] Camera HomeCamera;
        [SerializeField] float homeCameraFov = 65;
        [SerializeField] Animation homeCameraAnimation;
        [SerializeField] Animation colonyCameraAnimation;
        [SerializeField] string zoomHomeIn;
        [SerializeField] string zoomHomeOut;
        [SerializeField] string zoomColonyIn;
        [SerializeField] string zoomColonyOut;
        [SerializeField] Animator homeTransitionAnimator;
        [SerializeField] Animator colonyTransitionAnimator;
        [SerializeField] MeshRenderer cloud;

        /// <summary>
        /// Listeners are attached before Hide is triggered, so the handlers are in place when the
        /// animator enters its states; the cloud stays visible until Reset.
        /// </summary>
        public void GoToColony()
        {
            AddHomeListeners();
            cloud.gameObject.SetActive(true);
            homeTransitionAnimator.SetTrigger("Hide");
        }

        public void GoToColonyGameIntro()
        {
            AddHomeListeners();
            cloud.gameObject.SetActive(true);
            homeTransitionAnimator.SetTrigger("Hide");
        }

        /// <summary>
        /// The return trip turns no cloud on; it only attaches the colony listeners and triggers
        /// the colony Hide.
        /// </summary>
        public void GoToHome()
        {
            AddColonyListeners();
            colonyTransitionAnimator.SetTrigger("Hide");
        }

        /// <summary>
        /// Puts both cameras back into a resting state and leaves panels and listeners alone; Unity
        /// also calls a method with this name in the editor when the component is added or reset.
        /// </summary>
        public void Reset()
        {
            homeCameraAnimation.Stop();
            colonyCameraAnimation.Stop();
            HomeCamera.fieldOfView = homeCameraFov;
            cloud.gameObject.SetActive(false);
        }

        /// <summary>
        /// Handlers are matched by listener Name, so behaviours with any other name get none. Each
        /// Add must be balanced by the matching Remove, or a later trip would run the handlers
        /// twice.
        /// </summary>
        void AddHomeListeners()
        {
            var listeners = homeTransitionAnimator.GetBehaviours<OnEnterBehaviourState>();
            foreach (var listener in listeners)
            {
                if (listener.Name == "In")
                {
                    listener.OnStateEnterAction += OnHomeTransitionInStart;
                    listener.OnStateExitAction += OnHomeTransitionInOver;
                }
                else if (listener.Name == "Out")
                {
                    listener.OnStateEnterAction += OnHomeTransitionOutStart;
                    listener.OnStateExitAction += OnHomeTransitionOutOver;
                }
            }
        }

        void RemoveHomeListeners()
        {
            var listeners = homeTransitionAnimator.GetBehaviours<OnEnterBehaviourState>();
            foreach (var listener in listeners)
            {
                if (listener.Name == "In")
                {
                    listener.OnStateEnterAction -= OnHomeTransitionInStart;
                    listener.OnStateExitAction -= OnHomeTransitionInOver;
                }
                else if (listener.Name == "Out")
                {
                    listener.OnStateEnterAction -= OnHomeTransitionOutStart;
                    listener.OnStateExitAction -= OnHomeTransitionOutOver;
                }
            }
        }

        void AddColonyListeners()
        {
            var listeners = colonyTransitionAnimator.GetBehaviours<OnEnterBehaviourState>();
            foreach (var listener in listeners)
            {
                if (listener.Name == "In")
                {
                    listener.OnStateEnterAction += OnColonyTransitionInStart;
                    listener.OnStateExitAction += OnColonyTransitionInOver;
                }
                else if (listener.Name == "Out")
                {
                    listener.OnStateEnterAction += OnColonyTransitionOutStart;
                    listener.OnStateExitAction += OnColonyTransitionOutOver;
                }
            }
        }

        void RemoveColonyListeners()
        {
            var listeners = colonyTransitionAnimator.GetBehaviours<OnEnterBehaviourState>();
            foreach (var listener in listeners)
            {
                if (listener.Name == "In")
                {
                    listener.OnStateEnterAction -= OnColonyTransitionInStart;
                    listener.OnStateExitAction -= OnColonyTransitionInOver;
                }
                else if (listener.Name == "Out")
                {
                    listener.OnStateEnterAction -= OnColonyTransitionOutStart;
                    listener.OnStateExitAction -= OnColonyTransitionOutOver;
                }
            }
        }


        /// <summary>
        /// End of the colony exit: the colony panel and camera are swapped for the home ones and
        /// home gets Show. Listening moves from the colony animator to the home one so the home In
        /// handlers run.
        /// </summary>
        void OnColonyTransitionOutOver(string obj)
        {
            colonyPanel.SetActive(false);
            cameraController.gameObject.SetActive(false);
            homePanel.SetActive(true);
            HomeCamera.gameObject.SetActive(true);
            homeTransitionAnimator.SetTrigger("Show");
            RemoveColonyListeners();
            AddHomeListeners();
        }

        void OnColonyTransitionOutStart(string obj)
        {
            colonyCameraAnimation.Play(zoomColonyOut);
        }

        /// <summary>
        /// The colony arrival finishes here, so its handlers are dropped until GoToHome or a later
        /// hand-over adds them again.
        /// </summary>
        void OnColonyTransitionInOver(string obj)
        {
            RemoveColonyListeners();
        }

        void OnColonyTransitionInStart(string obj)
        {
            colonyCameraAnimation.Play(zoomColonyIn);
        }

        void OnHomeTransitionOutStart(string obj)
        {
            homeCameraAnimation.Play(zoomHomeIn);
        }

        /// <summary>
        /// Mirror of OnColonyTransitionOutOver for the trip to the colony.
        /// </summary>
        void OnHomeTransitionOutOver(string obj)
        {
            homePanel.SetActive(false);
            HomeCamera.gameObject.SetActive(false);
            colonyPanel.SetActive(true);
            cameraController.gameObject.SetActive(true);
            colonyTransitionAnimator.SetTrigger("Show");
            RemoveHomeListeners();
            AddColonyListeners();
        }

        void OnHomeTransitionInStart(string obj)
        {
            homeCameraAnimation.Play(zoomHomeOut);
        }

        /// <summary>
        /// Home arrival is done; the listeners are removed so the next GoToColony starts from none.
        /// </summary>
        void OnHomeTransitionInOver(string obj)
        {
            RemoveHomeListeners();
        }
    }
}
