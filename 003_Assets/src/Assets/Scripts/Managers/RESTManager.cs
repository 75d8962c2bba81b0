/*
 * Lazily creates a host object that survives scene loads and carries one RESTManager component,
 * and hands that component out through a static accessor.
 */
using UnityEngine;
namespace Assets.Scripts.Managers
{
    public class RESTManager : TimeScaleIndependentUpdate
    {
        private static RESTManager instance;

        public static RESTManager Instance
        {
            get
            {
                if (instance == null)
                {
                    var restManager = SelveFenUtils.NewGameObject("RESTManager", Tags.Untagged, SelveFenUtils.IconType.Tab, SelveFenUtils.IconColor.Gray);
                    // AddComponent runs Awake on the new component, which stores it in instance,
                    // so the getter can return it in the same call.
                    restManager.AddComponent<RESTManager>();
                    DontDestroyOnLoad(restManager);
                }

                return instance;
            }
        }


        void Awake()
        {
            base.Awake();
            instance = this;
           
        }

       
    }
}
