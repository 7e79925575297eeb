/*
 * Shows a selectable list of logos and reports the choice when it closes. show loads sprites and
 * names from LogoUtil into the table, highlights the current logo, keeps the callback and
 * activates the dialog. Picking a row, closing or confirming goes through hide, which passes the
 * selected sprite's name to the callback and deactivates the dialog.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class LogoSelectorDialog : MonoBehaviour
{
    public Table logoTable;

    public Sprite[] logos;
    public string[] logoNames;

    public int selectedLogoIndex;

    private UnityAction<string> onHideCallback;

    public void init(string currentLogoName)
    {
        logos = LogoUtil.getLogos();
        logoNames = LogoUtil.getLogoNames();
        Debug.Log("LogoSelectorDialog:init()");
        // Rows are filled up to the sprite count, so logoNames needs at least as many entries as
        // logos.
        for (int i = 0; i < logos.Length; i++)
        {
            this.logoTable.setImages(i, logos[i]);
            this.logoTable.setTexts(i, logoNames[i]);
        }
        this.selectLogo(MyMath.getIndexOf(logoNames, currentLogoName));
    }

    public void show(UnityAction<string> onHideCallback, string currentLogoName)
    {
        Debug.Log("LogoSelectorDialog:show()");
        init(currentLogoName);
        this.onHideCallback = onHideCallback;
        this.gameObject.SetActive(true);
    }
    public void hide()
    {
        Debug.Log("LogoSelectorDialog:hide()");
        if (this.onHideCallback != null)
        {
            // The callback gets the sprite's own name, not the matching logoNames entry.
            this.onHideCallback(logos[selectedLogoIndex].name);
        }
        this.gameObject.SetActive(false);
    }

    public void selectLogo(int i)
    {
        Debug.Log("LogoSelectorDialog:selectLogo()");
        // The old row's highlight is cleared before moving the index, so only one row stays
        // marked; for example, going from row 0 to row 3 turns row 0's text white and gives row 3
        // the outline, box and black text.
        this.logoTable.images[this.selectedLogoIndex].images[1].overrideSprite = null;
        this.logoTable.images[this.selectedLogoIndex].images[2].overrideSprite = null;
        this.logoTable.texts[this.selectedLogoIndex].texts[0].color = Color.white;
        this.selectedLogoIndex = i;
        this.logoTable.images[this.selectedLogoIndex].images[1].overrideSprite = this.outlineSpriteOnSelected;
        this.logoTable.images[this.selectedLogoIndex].images[2].overrideSprite = this.boxSpriteOnSelected;
        this.logoTable.texts[this.selectedLogoIndex].texts[0].color = Color.black;
    }
    /// <summary>
    /// Choosing a row selects it and closes the dialog at once, so the caller receives it straight
    /// away.
    /// </summary>
    public void selectLogoButton(int i)
    {
        Debug.Log("LogoSelectorDialog:selectLogo()");
        this.selectLogo(i);
        this.hide();
    }

    public void closeScreenButton()
    {
        Debug.Log("LogoSelectorDialog:closeScreenButton()");
        this.hide();
    }

    public void confirmLogoButton()
    {
        Debug.Log("LogoSelectorDialog:confirmLogoButton()");
        this.hide();
    }
    public Sprite outlineSpriteOnSelected;
    public Sprite boxSpriteOnSelected;
}
