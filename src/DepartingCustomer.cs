/*
 * When a Customer-tagged collider enters this trigger, walks up to the root of its hierarchy and
 * destroys that whole object, unless the root is named Kitchen.
 */
using UnityEngine;

public class DepartingCustomer : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Customer"))
        {
            GameObject myCustomer = other.gameObject;

            while (myCustomer.transform.parent != null)
            {
                myCustomer = myCustomer.transform.parent.gameObject;
            }

            if(myCustomer.name.CompareTo("Kitchen")!=0)
            {
                Destroy(myCustomer);
            }
        }
    }
}
