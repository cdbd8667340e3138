using System;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

namespace UnityStandardAssets.Characters.FirstPerson
{
    /// <summary>
    /// Turns the body left and right by "Mouse X" and tilts the camera up and down by "Mouse Y",
    /// and keeps the cursor locked while looking.
    /// </summary>
    [Serializable]
    public class MouseLook
    {
        public float XSensitivity = 2f;
        public float YSensitivity = 2f;

        private Quaternion m_BodyRotation;
        private Quaternion m_CameraRotation;
        private float m_Pitch;
        private bool m_CursorLocked = true;

        public void Init(Transform character, Transform camera)
        {
            m_BodyRotation = character.localRotation;
            m_CameraRotation = camera.localRotation;
            m_Pitch = 0f;
        }

        public void LookRotation(Transform character, Transform camera)
        {
            m_BodyRotation *= Quaternion.Euler(0f, CrossPlatformInputManager.GetAxis("Mouse X") * XSensitivity, 0f);
            // The camera tilts no further than straight up or straight down.
            m_Pitch = Mathf.Clamp(m_Pitch - CrossPlatformInputManager.GetAxis("Mouse Y") * YSensitivity, -90f, 90f);
            character.localRotation = m_BodyRotation;
            camera.localRotation = m_CameraRotation * Quaternion.Euler(m_Pitch, 0f, 0f);
        }

        public void SetCursorLock(bool value)
        {
            m_CursorLocked = value;
            UpdateCursorLock();
        }

        public void UpdateCursorLock()
        {
            Cursor.lockState = m_CursorLocked ? CursorLockMode.Locked : CursorLockMode.None;
            Cursor.visible = !m_CursorLocked;
        }
    }
}
