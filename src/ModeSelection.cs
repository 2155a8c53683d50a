/*
 * Up selects the Endless object and Down the Precision object through the current EventSystem,
 * while any mouse movement clears the selection.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ModeSelection : MonoBehaviour
{

    public GameObject Endless;
    public GameObject Precision;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update ()
    {


        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            EventSystem.current.SetSelectedGameObject(Endless);
        }
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            EventSystem.current.SetSelectedGameObject(Precision);
        }

        // These checks run after the key checks, so mouse motion in the same frame as an arrow
        // press wins and leaves nothing selected.
        if (Input.GetAxis("Mouse X") < 0)
        {
            EventSystem.current.SetSelectedGameObject(null);
        }
        if (Input.GetAxis("Mouse X") > 0)
        {
            EventSystem.current.SetSelectedGameObject(null);
        }
        if (Input.GetAxis("Mouse Y") < 0)
        {
            EventSystem.current.SetSelectedGameObject(null);
        }
        if (Input.GetAxis("Mouse Y") > 0)
        {
            EventSystem.current.SetSelectedGameObject(null);
        }
    }
}
