using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades, hides and highlights whole hierarchies by their colours only; objects stay active and
/// findable. A colour part is a component plus an index (a LineRenderer has a start and an end).
/// </summary>
public class FadeObjectInOut : MonoBehaviour {
    // Each part's own alpha, taken the first time it is touched; FadeIn returns to it, or to 1
    // where it was 0.
    Dictionary<KeyValuePair<Component, int>, float> ownAlpha = new Dictionary<KeyValuePair<Component, int>, float>();
    // The running fade of each object, so a new fade of the same object replaces it.
    Dictionary<GameObject, Coroutine> fades = new Dictionary<GameObject, Coroutine>();
    // Highlighted parts: the colour before the tint and the tinted colour.
    Dictionary<KeyValuePair<Component, int>, Color[]> tinted = new Dictionary<KeyValuePair<Component, int>, Color[]>();
    Color highlightTint = new Color(1f, 0.9f, 0.2f);

    public void FadeIn(GameObject obj, float seconds = 1f)
    {
        StartFade(obj, true, seconds);
    }

    public void FadeOut(GameObject obj, float seconds = 1f)
    {
        StartFade(obj, false, seconds);
    }

    /// <summary>
    /// Makes every part of obj invisible at once.
    /// </summary>
    public void Hide(GameObject obj)
    {
        if (obj == null)
            return;
        StopFade(obj);
        foreach (KeyValuePair<Component, int> part in Parts(obj))
        {
            SetAlpha(part, 0);
        }
    }

    /// <summary>
    /// Tints the parts of the given objects; RestoreFromHighlight undoes all highlights.
    /// </summary>
    public void Highlight(params GameObject[] objs)
    {
        foreach (GameObject obj in objs)
        {
            if (obj == null)
                continue;
            foreach (KeyValuePair<Component, int> part in Parts(obj))
            {
                if (tinted.ContainsKey(part))
                    continue;
                Color before = GetColor(part);
                Color after = new Color((before.r + highlightTint.r) / 2, (before.g + highlightTint.g) / 2, (before.b + highlightTint.b) / 2, before.a);
                SetColor(part, after);
                tinted[part] = new Color[] { before, after };
            }
        }
    }

    /// <summary>
    /// Puts back the colour of every highlighted part, keeping its current alpha; a part whose
    /// colour was changed since by other code keeps that colour.
    /// </summary>
    public void RestoreFromHighlight()
    {
        foreach (KeyValuePair<KeyValuePair<Component, int>, Color[]> entry in tinted)
        {
            if (entry.Key.Key == null)
                continue;
            Color now = GetColor(entry.Key);
            Color[] c = entry.Value;
            if (now.r == c[1].r && now.g == c[1].g && now.b == c[1].b)
            {
                SetColor(entry.Key, new Color(c[0].r, c[0].g, c[0].b, now.a));
            }
        }
        tinted.Clear();
    }

    void StartFade(GameObject obj, bool show, float seconds)
    {
        if (obj == null)
            return;
        StopFade(obj);
        fades[obj] = StartCoroutine(Fade(obj, show, seconds));
    }

    void StopFade(GameObject obj)
    {
        Coroutine running;
        if (fades.TryGetValue(obj, out running))
        {
            StopCoroutine(running);
            fades.Remove(obj);
        }
    }

    /// <summary>
    /// Moves each part's alpha from where it is to its own alpha (show; 1 where that was 0) or 0
    /// at the rate that covers the whole range in seconds, so a fade that replaces a running one
    /// carries on instead of starting over. The first step is taken at once.
    /// </summary>
    IEnumerator Fade(GameObject obj, bool show, float seconds)
    {
        List<KeyValuePair<Component, int>> parts = Parts(obj);
        float[] target = new float[parts.Count];
        float[] rate = new float[parts.Count];
        for (int i = 0; i < parts.Count; i++)
        {
            float own = show && ownAlpha[parts[i]] == 0 ? 1 : ownAlpha[parts[i]];
            target[i] = show ? own : 0;
            rate[i] = Mathf.Max(own, GetColor(parts[i]).a) / seconds;
        }
        bool done = false;
        while (!done)
        {
            done = true;
            for (int i = 0; i < parts.Count; i++)
            {
                if (parts[i].Key == null)
                    continue;
                float a = Mathf.MoveTowards(GetColor(parts[i]).a, target[i], rate[i] * Time.deltaTime);
                SetAlpha(parts[i], a);
                if (a != target[i])
                    done = false;
            }
            if (!done)
                yield return null;
        }
        fades.Remove(obj);
    }

    /// <summary>
    /// The colour parts of obj and all its children (inactive too), recording own alphas.
    /// </summary>
    List<KeyValuePair<Component, int>> Parts(GameObject obj)
    {
        List<KeyValuePair<Component, int>> parts = new List<KeyValuePair<Component, int>>();
        foreach (SpriteRenderer c in obj.GetComponentsInChildren<SpriteRenderer>(true))
            parts.Add(new KeyValuePair<Component, int>(c, 0));
        foreach (LineRenderer c in obj.GetComponentsInChildren<LineRenderer>(true))
        {
            parts.Add(new KeyValuePair<Component, int>(c, 0));
            parts.Add(new KeyValuePair<Component, int>(c, 1));
        }
        foreach (TextMesh c in obj.GetComponentsInChildren<TextMesh>(true))
            parts.Add(new KeyValuePair<Component, int>(c, 0));
        foreach (Graphic c in obj.GetComponentsInChildren<Graphic>(true))
            parts.Add(new KeyValuePair<Component, int>(c, 0));
        foreach (MeshRenderer c in obj.GetComponentsInChildren<MeshRenderer>(true))
            parts.Add(new KeyValuePair<Component, int>(c, 0));
        foreach (KeyValuePair<Component, int> part in parts)
        {
            if (!ownAlpha.ContainsKey(part))
                ownAlpha[part] = GetColor(part).a;
        }
        return parts;
    }

    static Color GetColor(KeyValuePair<Component, int> part)
    {
        Component c = part.Key;
        if (c is SpriteRenderer)
            return ((SpriteRenderer)c).color;
        if (c is LineRenderer)
            return part.Value == 0 ? ((LineRenderer)c).startColor : ((LineRenderer)c).endColor;
        if (c is TextMesh)
            return ((TextMesh)c).color;
        if (c is Graphic)
            return ((Graphic)c).color;
        return ((MeshRenderer)c).material.color;
    }

    static void SetColor(KeyValuePair<Component, int> part, Color color)
    {
        Component c = part.Key;
        if (c is SpriteRenderer)
            ((SpriteRenderer)c).color = color;
        else if (c is LineRenderer && part.Value == 0)
            ((LineRenderer)c).startColor = color;
        else if (c is LineRenderer)
            ((LineRenderer)c).endColor = color;
        else if (c is TextMesh)
            ((TextMesh)c).color = color;
        else if (c is Graphic)
            ((Graphic)c).color = color;
        else
            ((MeshRenderer)c).material.color = color;
    }

    static void SetAlpha(KeyValuePair<Component, int> part, float alpha)
    {
        Color color = GetColor(part);
        SetColor(part, new Color(color.r, color.g, color.b, alpha));
    }
}
