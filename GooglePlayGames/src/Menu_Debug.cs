/*
 * Debug menu whose buttons edit saved player data and the current scene. Clear and Reload restart
 * the loaded scene and close the debug menu. AddCoin, AddKey and AddAllChara edit the player's
 * coins or items and save them. ColliderOn and ColliderOff switch the Player collider, and only on
 * the Title scene.
 */
using UnityEngine;

public class Menu_Debug : EvvaRio.Menu
{
    /// <summary>
    /// Item ID that AddKey adds or tops up.
    /// </summary>
    public int keyID = 2101;

    public override bool OnButtonPressed(EvvaRio.ButtonController iButton)
    {
        if (iButton.name == "Clear")
        {
            // Clears the player, resets the game data and sets the first-login flag before it
            // reloads the same scene, so the scene restarts from a fresh state.
            EvvaRio.Player.GetPlayer().Clear();
            EvvaRio.GameData.GetInstance().Reset();
            EvvaRio.Game.SetFirstLogin(true);

            string name = Application.loadedLevelName;
            SceneManager.RequestScene(name, true);
            EvvaRio.GameDebug.TerminateDebugMenu();
            return true;
        }

        if (iButton.name == "AddCoin")
        {
            // Saved data is loaded first, then 100 is added and capped at Common.maxCoin. For
            // example, with a cap of 1000 and 950 coins the result is 1000, not 1050.
            EvvaRio.GameData.GetInstance().Load();
            int coin = EvvaRio.Player.GetPlayer().GetCoin();

            coin += 100;
            if (coin > Common.maxCoin)
            {
                coin = Common.maxCoin;
            }
            EvvaRio.Player.GetPlayer().SetCoin(coin);
            EvvaRio.GameData.GetInstance().Save();
        }
        if (iButton.name == "AddKey")
        {
            EvvaRio.GameData.GetInstance().Load();
            // list holds item IDs and num holds the count for each one at the same index; the loop
            // finds the first slot that holds keyID.
            var list = EvvaRio.Player.GetPlayer().GetAcquisitionItem();
            var num = EvvaRio.Player.GetPlayer().GetAcquisitionNumber();
            bool isHaving = false;
            int cnt = 0;

            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] == keyID)
                {
                    isHaving = true;
                    cnt = i;
                    break;
                }
            }

            // An existing entry gains 10, capped at Common.maxItems. Otherwise keyID is appended
            // with a count of 10 to both lists, so the lists stay aligned by index.
            if (isHaving)
            {
                num[cnt] += 10;
                if (num[cnt] > Common.maxItems)
                {
                    num[cnt] = Common.maxItems;
                }
                EvvaRio.Player.GetPlayer().SetAcquisitionNumber(num);
            }
            else
            {
                list.Add(keyID);
                num.Add(10);
                EvvaRio.Player.GetPlayer().SetAcquisitionItem(list);
                EvvaRio.Player.GetPlayer().SetAcquisitionNumber(num);
            }
            EvvaRio.GameData.GetInstance().Save();
        }

        if (iButton.name == "AddAllChara")
        {
            // Collects every ID from Item.GetItemList that the player's list lacks, then appends
            // each one with count 1, so owned IDs keep their counts. Unlike AddCoin and AddKey,
            // this branch does not call Load first.
            var list = EvvaRio.Player.GetPlayer().GetAcquisitionItem();
            var num = EvvaRio.Player.GetPlayer().GetAcquisitionNumber();
            var iList = Item.GetItemList();
            var iIDList = new System.Collections.Generic.List<int>();
            var addList = new System.Collections.Generic.List<int>();

            foreach (var item in iList)
            {
                iIDList.Add(item.ID);
            }

            foreach (var id in iIDList)
            {
                bool add = true;
                foreach (var listID in list)
                {
                    if (listID == id)
                    {
                        add = false;
                    }
                }
                if (add)
                {
                    addList.Add(id);
                }
            }

            foreach (var id in addList)
            {
                list.Add(id);
                num.Add(1);
            }
            EvvaRio.Player.GetPlayer().SetAcquisitionItem(list);
            EvvaRio.Player.GetPlayer().SetAcquisitionNumber(num);
            EvvaRio.GameData.GetInstance().Save();
        }
        if (iButton.name == "ColliderOn")
        {
            // Acts only in the Title scene, where GameObject.Find looks up the object named
            // Player.
            if (Application.loadedLevelName == "Title")
            {
                GameObject gameObj = GameObject.Find("Player");
                gameObj.GetComponent<BoxCollider>().GetComponent<Collider>().enabled = true;
            }
        }
        if (iButton.name == "ColliderOff")
        {
            if (Application.loadedLevelName == "Title")
            {
                GameObject gameObj = GameObject.Find("Player");
                gameObj.GetComponent<BoxCollider>().GetComponent<Collider>().enabled = false;
            }
        }
        // Restarts the current scene without touching saved data and closes the debug menu.
        if (iButton.name == "Reload")
        {

            string name = Application.loadedLevelName;
            SceneManager.RequestScene(name, true);
            EvvaRio.GameDebug.TerminateDebugMenu();
            return true;
        }

        return base.OnButtonPressed(iButton);
    }

    protected override void OnBack()
    {
    }
}
