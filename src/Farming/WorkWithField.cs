/*
 * Subscribes to the fieldWork event of every field in every group of FieldsController.Fields. It
 * adds one for each reported stage that appears in fieldType. Reaching requireActionCount marks
 * the achievement completed with a pending reward and raises AchievementCompleted. Unlisten walks
 * the same nested arrays, so it detaches only from the fields present when it is called.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Farming
{
    [CreateAssetMenu(fileName = "WorkWithField", menuName = "Data/Achievements/Work With Field", order = 0)]
    public class WorkWithField : Achievement
    {
        public List<Stage.stageType> fieldType;
        private void AddValue(Stage.stageType stage) {
            bool shouldAdd = false;

            // The scan keeps going after a match, but it only sets a flag, so a stage listed twice
            // in fieldType still adds one per event.
            foreach (var fieldWork in fieldType) {
                if (fieldWork == stage)
                {
                    shouldAdd = true;
                }
            }
            if (!info.Completed&&shouldAdd)
            {
                info.Value++;
                if (info.Value >= requireActionCount)
                {
                    info.Completed = true;
                    info.GiveRewardToPlayer = true;
                    AchievementCompleted(this);
                }
            }
        }

        public override void Listen()
        {
            if (MainController.instance != null && MainController.instance.GetController<FieldsController>() != null&&!info.Completed)
            {
                FieldsController fieldsController = MainController.instance.GetController<FieldsController>();
                // The outer loop runs over field groups and the inner loop over each group's
                // fields, so every individual field reports to this achievement.
                for (int i = 0; i < fieldsController.Fields.Length; i++)
                {
                    for (int j = 0; j < fieldsController.Fields[i].fields.Length; j++)
                    {
                        fieldsController.Fields[i].fields[j].fieldWork += AddValue;
                    }
                }

            }
        }

        /// <summary>
        /// Unlisten has no Completed check, so it also removes handlers from achievements that
        /// Listen skipped; removing an absent handler does nothing.
        /// </summary>
        public override void Unlisten()
        {
            if (MainController.instance != null && MainController.instance.GetController<FieldsController>() != null)
            {
                FieldsController fieldsController = MainController.instance.GetController<FieldsController>();
                for (int i = 0; i < fieldsController.Fields.Length; i++)
                {
                    for (int j = 0; j < fieldsController.Fields[i].fields.Length; j++)
                    {
                        fieldsController.Fields[i].fields[j].fieldWork -= AddValue;
                    }
                }
            }
        }
    }
}
