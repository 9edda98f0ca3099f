/*
 * Grounds the pod on its owner's client when this trigger touches a collider on layer 0 or 15
 * below height 150.
 */
using UnityEngine;

public class ApolloGroundTrigger : MonoBehaviour {

    [SerializeField]
    Apollo apollo;

    void OnTriggerEnter(Collider other)
    {
        if(apollo.human.isMine && !apollo.isGround)
        {
            // Contacts above height 150 are ignored.
            if (transform.position.y < 150)
            {
                switch (other.gameObject.layer)
                {
                    case 0:
                        // The empty branch skips contact with pods and their ground triggers.
                        if (other.CompareTag("Apollo") || other.gameObject.name == "ApolloGroundTrigger")
                        {

                        }
                        else if(!apollo.isGround)
                        {
                            apollo.Ground();
                        }
                        break;
                    case 15:
                        if (other.CompareTag("Apollo") || other.gameObject.name == "ApolloGroundTrigger")
                        {

                        }
                        else if (!apollo.isGround)
                        {
                            apollo.Ground();
                        }
                        break;
                }
            }
        }
    }
}
