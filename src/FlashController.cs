using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fades a white rectangle from opaque to transparent over the given duration.
/// </summary>
public class FlashController : MonoBehaviour
{
    private IEnumerator FlashCoroutine(Rect rect, float duration)
    {
        // A new texture and material are created on each flash and destroyed when it ends.
        Texture2D whiteTexture = new Texture2D(1, 1);
        whiteTexture.SetPixel(0, 0, Color.white);
        whiteTexture.Apply();

        Material material = new Material(Shader.Find("UI/Default"));
        float elapsedTime = 0f;

        while (elapsedTime < duration)
        {
            float alpha = Mathf.Lerp(1f, 0f, elapsedTime / duration); // Flashの色を決める
            material.SetColor("_Color", new Color(1f, 1f, 1f, alpha));
            // Outside OnGUI, Graphics.DrawTexture shows only after the frame is rendered, with the
            // pixel matrix loaded.
            yield return new WaitForEndOfFrame();
            GL.PushMatrix();
            GL.LoadPixelMatrix();
            Graphics.DrawTexture(rect, whiteTexture, material);
            GL.PopMatrix();
            elapsedTime += Time.deltaTime;
            yield return null;
        }
        Destroy(whiteTexture);
        Destroy(material);
    }

    public void Flash(Rect rect, float duration)
    {
        StartCoroutine(FlashCoroutine(rect, duration));
    }
}
