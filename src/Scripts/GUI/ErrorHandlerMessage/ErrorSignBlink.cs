/*
 * Fades a sprite's alpha in and out while a shared error flag is set, and keeps it transparent
 * otherwise. Start stores the renderer in a static field and clears its alpha, ShowSign and
 * StopSign flip the static flag from any caller, and Update drives the pulse each frame. Because
 * the renderer field is static, the last instance to run Start is the one StopSign resets.
 */
using UnityEngine;

namespace UIComponents.Scripts.GUI.ErrorHandlerMessage
{
    public class ErrorSignBlink : MonoBehaviour
    {

        static bool m_isErrorState = false;
        static SpriteRenderer spriteRenderer;

        // Use this for initialization
        private void Start()
        {
            spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
            spriteRenderer.material.SetColor("_Color", new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, 0));
        }

        // Update is called once per frame
        private void Update()
        {
            if (m_isErrorState && spriteRenderer != null)
            {
                // Alpha is |sin(2t)|, so it rises from 0 to 1 and back every π/2 seconds (about
                // 1.57 s), while RGB is copied from the renderer's current color.
                spriteRenderer.material.SetColor("_Color", new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, Mathf.Abs(Mathf.Sin(Time.time * 2))));
            }
        }

        internal static void ShowSign()
        {
            m_isErrorState = true;
        }

        internal static void StopSign()
        {
            m_isErrorState = false;
            if (spriteRenderer != null)
            {
                spriteRenderer.material.SetColor("_Color", new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, 0));
            }
        }
    }
}
