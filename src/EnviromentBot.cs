using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds a prime test; the bot list is declared but never filled in this class.
/// </summary>
public class EnviromentBot : MonoBehaviour
{
    // This is what will turn on/off the bots in the enviroment.
    private List<GameObject> enviromentControl = null; // this is going to be loaded in from EnviromentControl

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    // This is named differently so you don't trip up and use the wrong one
    public static bool IsPrime(uint newnumber)
    {
        // Start by assuming you have the number in question; 0 and 1 are not prime
        bool isprime = newnumber > 1;

        // we don't want to awkwardly evaluate for 0,2,3
        if (newnumber > 3)
        {
            // even numbers above 2 are never prime
            if ((newnumber % 2) == 0)
            {
                // An even number skips the loop because the loop condition checks isprime first.
                isprime = false;
            }

            // calculate a sqrt to make sure you don't exceed the square root of the number so you don't need to test those numbers.
            for (int i = Mathf.FloorToInt(Mathf.Sqrt(newnumber)), currentvalue = 3; isprime && currentvalue <= i; currentvalue += 2)
            {
                // if there's no remainder, then we know this is a factor, thus not a prime number.
                if ((newnumber % currentvalue) == 0)
                {
                    // Trial division by odd numbers up to the square root, e.g. 49 stops at 7;
                    // values 2 and 3 return true, 0 and 1 false.
                    isprime = false;
                    break;
                }
            }
        }

        // assume the number is a multiple or not prime if it doesn't make it through the check
        return isprime;
    }
}
