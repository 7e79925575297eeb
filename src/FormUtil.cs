/*
 * Maps a form value from -2 to 2 to a label and colour by adding 2 to index both arrays, so -1
 * gives "BAD".
 */
using UnityEngine;

public class FormUtil
{
    public static string[] forms = { "", "BAD", "NEUTRAL", "GOOD", "" };

    public static Color[] formColors = { new Color32(255, 255, 255, 255),new Color32(252,14,14,255), new Color32(14, 14, 110, 255), new Color32(09, 110, 30, 255), new Color32(255, 255, 255, 255) };


    public static string getForm(int i)
    {
        return forms[i + 2];
    }

    public static Color getFormColor(int i)
    {
        return formColors[i + 2];
    }
}
