/*
 * Builds the mission selection grid in Init. It instantiates one button under parentContainer for
 * each mission index from startMission up to, but not including, endMission, and tints and locks
 * each one according to DataController's unlocked level. Each Init call creates a new set of
 * buttons, and existing children are not removed.
 */
using Farming;
using System.Collections.Generic;
using UnityEngine;

namespace Farming
{
    public class ScreenMissionSelect : Screen
    {
        public int startMission;
        public int endMission;
        public bool unlockAllLevels;
        public List<MissionButton> missionButtons;
        public MissionButton buttonPrefub;
        public Transform parentContainer;
        public string prefix;

        public void Init()
        {
            GenerateButtonGrid();
        }

        private void GenerateButtonGrid()
        {
            DataController dc = MainController.instance.GetController<DataController>();
            // Display numbers start from 1 whatever startMission is: with startMission 10 and
            // endMission 13, the buttons for missions 10, 11 and 12 read prefix plus "1", "2" and
            // "3".
            int missionNumber = 1;

            for (int i = startMission; i < endMission; i++)
            {
                MissionButton missionButton = Instantiate(buttonPrefub.transform, parentContainer.transform).GetComponent<MissionButton>();
                missionButton.missionToLoad = i;
                missionButton.buttonTextUI.text = prefix + missionNumber.ToString();

                // With unlockAllLevels set, no colour or lock state is applied, so every button
                // keeps the prefab's look.
                if (!unlockAllLevels)
                {
                    // Missions up to and including levelUnloced count as unlocked.
                    if (i <= dc.levelUnloced)
                    {
                        missionButton.image.color = dc.unlockedButtonColor;
                        missionButton.lockImage.enabled = false;

                        if(missionButton is MissionButtonCar)
                        {
                            var missionButtonCar = missionButton as MissionButtonCar;
                            // missionCar is indexed by the mission index i, not by the display
                            // number, so it needs an entry for every unlocked index in range.
                            missionButtonCar.carImage.sprite = dc.missionsCarsInfo.missionCar[i].carSprite;
                            missionButtonCar.carImage.color = dc.unlockedButtonColor;
                        }
                    }
                    else
                    {
                        missionButton.image.color = dc.lockedButtonColor;
                        missionButton.lockImage.enabled = true;
                    }
                }

                missionNumber++;
            }
        }
    }
}
