/*
 * Editor helper that, while callValidate is ticked, renames the object on each validation. The new
 * name joins codes for the direct children named exactly Bottom Bun, Top Bun or Patty, in child
 * order; other children add nothing.
 */
using UnityEngine;
using UnityEditor;
public class GiveName : MonoBehaviour {
    [SerializeField] private bool callValidate = false;
    private void OnValidate()
    {
        if (callValidate)
        {
            transform.name = "";
            for (int i = 0; i < transform.childCount; i++)
            {
                switch (transform.GetChild(i).name)
                {
                    case "Bottom Bun":
                        transform.name += "BOTB";
                        break;
                    case "Top Bun":
                        transform.name += "TOPB";
                        break;
                    case "Patty":
                        transform.name += "PAT";
                        break;
                }
            }
        }
    }
}
