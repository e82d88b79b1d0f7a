/*
 * Makes the agent wander between random points taken from Tool.MovePointList. While enabled, each
 * reached or invalid destination triggers a new random pick. The first pick happens after a short
 * coroutine delay. Disabling removes both handlers and points the agent at its own position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


    [RequireComponent(typeof(PolyNavAgent))]
    public class MoveBetween : MonoBehaviour {
        private PolyNavAgent _agent;
        public PolyNavAgent agent {
            get {
                if(!_agent) {
                    _agent = GetComponent<PolyNavAgent>();
                }

                return _agent;
            }
        }

        private void OnDisable() {
            agent.OnDestinationReached -= MoveRandom;
            agent.OnDestinationInvalid -= MoveRandom;
            agent.SetDestination(transform.position);
            StopAllCoroutines();
        }

        private void OnEnable() {
            agent.OnDestinationReached += MoveRandom;
            agent.OnDestinationInvalid += MoveRandom;
            StartCoroutine(enumerator());
        }

        IEnumerator enumerator()
        {
            // The first destination is chosen only after this short wait, and only if the list has
            // any points.
            yield return new WaitForSeconds(0.01f);
            if(Tool.MovePointList.Count > 0){
                MoveRandom();
            }
        }
        public void MoveRandom() {
            // Random.Range with int arguments excludes the upper bound, so with three points the
            // index is 0, 1 or 2.
            agent.SetDestination(Tool.MovePointList[Random.Range(0, Tool.MovePointList.Count)]);
        }

        private void OnDrawGizmosSelected() {

             for (int i = 0; i < Tool.MovePointList.Count; i++)
             {
                  Gizmos.DrawSphere(Tool.MovePointList[i], 0.05f);
             }
            
        }
    }
