/*
 * While the left mouse button is held, the mouse position in world space becomes the destination
 * of this object's PolyNavAgent each frame; the agent is looked up once and cached.
 */
using UnityEngine;

    [RequireComponent(typeof(PolyNavAgent))]
    public class ClickToMove: MonoBehaviour {
        private PolyNavAgent _agent;
        public PolyNavAgent agent {
            get {
                if(!_agent) {
                    _agent = GetComponent<PolyNavAgent>();
                }

                return _agent;
            }
        }


        private void Update() {
            if(Input.GetMouseButton(0)) {
                agent.SetDestination(Camera.main.ScreenToWorldPoint(Input.mousePosition));
            }
        }
    }
