/*
 * Drives one room card in a multiplayer room list. SetData copies a Config's name, pot, fee and
 * overs into fields, and unlocks the card only when the entry fee is affordable from the wallet.
 * updateData then tints the card and rewires the join button. On an unlocked card the button
 * starts the join flow for that Config. On a locked card it opens a prompt that offers the store.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using static screenNames;

public class MPRoomItems : MonoBehaviour
{
    public Config config;

    public Image lockedImage, coinImage, backGround;
    public Button joinRoomBtn, infoBtn;
    public bool isUnLocked;
    public Text[] texts;
    [Header("Required Values")]
    public string roomName, prize, entryFees, joinRoomBtnString;
    public int index , noOfOvers;
    public long entryAmount;
    public Color32 clr;

    private void updateData()
    {
        // SetData uppercases the name, so these literals must be uppercase. The locked branch
        // below repaints the background grey, overriding this tint.
        if (roomName == "ELITE CHALLENGE")
       {
            clr = new Color32(255, 228, 105, 251);
            backGround.color = clr;
            Debug.LogError("::::::11");
        }
       
       else if (roomName == "GRAND CHALLENGE")
        {
            clr = new Color32(236, 116, 155, 255);
            backGround.color = clr;
            Debug.LogError("::::::22");
        }

        if (!isUnLocked)
        {
            lockedImage.gameObject.SetActive(true);
            infoBtn.gameObject.SetActive(true);
            // The button stays interactable while locked because its click is redirected to the
            // insufficient-coins prompt.
            joinRoomBtn.interactable = true;
            joinRoomBtnString = "LOCKED";
            clr = new Color32(101, 101, 101, 240);
            backGround.color = clr;
            coinImage.color = clr;

            // Clearing listeners first keeps repeated SetData calls from stacking handlers on the
            // same button.
            joinRoomBtn.onClick.RemoveAllListeners();
            joinRoomBtn.onClick.AddListener(() => { infoBtnOnClick(); });
        }
        else
        {
            lockedImage.gameObject.SetActive(false);
            infoBtn.gameObject.SetActive(false);
            coinImage.color = Color.white;
            joinRoomBtnString = "JOIN";

            joinRoomBtn.onClick.RemoveAllListeners();
            joinRoomBtn.onClick.AddListener(() => { joinRoomBtnOnClick(roomName, entryAmount); });
        }

        // Argument order maps to texts[0] through texts[4]: name, prize, fee, button label, overs,
        // so the texts array needs at least five entries.
        setTexts(roomName, prize, entryFees, joinRoomBtnString,noOfOvers.ToString());
    }

    public void infoBtnOnClick()
    {
        Debug.LogError("info btn click");
        // Choosing YES opens the store prefab and marks STORE as the current dashboard screen,
        // while NO does nothing.
        ModalPanel.Instance().Choice("Sorry, you don't have sufficient coins to join room \nVisit store to add more coins", "", () =>
        {
            InstantiateMpStore.instance.InstantiatePrefab();
            LoadMPDashBoardScreen.instance.currentScreen = STORE;
        }, () =>
        {
        }, "YES", "NO");
        Debug.LogError("COINS ARE INSUFFICENT TO JOIN THIS ROOM");

    }

    public void joinRoomBtnOnClick(string roomName, long entryAmount)
    {
        // While the room list is showing a cached config, the click only logs and returns.
        if (MPRoomScrollView.instance.isCachedConfig)
        {
            Debug.LogError("SHOWING CACHED COPY");
            return;
        }
        // Joining is refused at five or more active tournaments, and this limit is not checked
        // when no status instance exists.
        if(MPUserTournamentStatus.instance != null)
            if (MPUserTournamentStatus.instance.activeTournaments.Count >= 5)
            {
                ModalPanel.Instance().Alert("You have already joined maximum allowed rooms.\nWait for a challenge to end.", () => SfxPlayer.sp.playSound(SfxClips.sp.btnPress), "OKAY");
                return;
            }

        Debug.Log("GO TO >>>>>Serach opponent screen");
        InstantiateMPJoinTournamentScreen.instance.InstantiatePrefab().show(config);
        LoadMPDashBoardScreen.instance.setWalletText();
        MPJoinRoomScreen.instance.hide();
        MpMainMenuFTUE.instance.joinTournamentClicked();
    }

    public void SetData(Config config)
    {
        this.config = config;
        entryAmount = config.entry_fee;
        roomName = config.name.ToUpper(); prize = config.total_pot.ToString(); entryFees = config.entry_fee.ToString();
        noOfOvers = config.no_of_overs;
        // A fee equal to the balance counts as affordable: with a fee of 100, a wallet of 100
        // unlocks the card and a wallet of 99 locks it.
        if (entryAmount > MPWallet.instance._fetchMPWallet.walletAmount)
        {
            isUnLocked = false;
        }
        else
            isUnLocked = true;
        updateData();

    }

    void setTexts(params string[] texts)
    {
        for (int i = 0; i < texts.Length; i++)
        {
            this.texts[i].text = texts[i];
        }
    }
}
