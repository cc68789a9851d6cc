using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class SimpleActivatorMenu : MonoBehaviour
    {

        // An array of thigns to turn on and off
        public GameObject[] objects;

        // A GUIText to display the current selected object.
        public GUIText camSwitchButton;

        // the index of the currnetly active object
        int m_CurrentActiveObject;


        void OnEnable()
        {
            // active object starts from first in array
            m_CurrentActiveObject = 0;
            camSwitchButton.text = objects[m_CurrentActiveObject].name;
        }

        public void NextCamera()
        {
            // Wraps to index 0 after the last object, so with three objects the order runs 0, 1,
            // 2, 0.
            int nextactiveobject = m_CurrentActiveObject + 1 >= objects.Length ? 0 : m_CurrentActiveObject + 1;

            for (int i = 0; i < objects.Length; i++)
            {
                // Exactly one object is left active; every other entry is switched off in the same
                // pass.
                objects[i].SetActive(i == nextactiveobject);
            }

            m_CurrentActiveObject = nextactiveobject;
            camSwitchButton.text = objects[m_CurrentActiveObject].name;
        }

    }
}
