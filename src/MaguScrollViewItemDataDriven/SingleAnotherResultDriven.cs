using UnityEngine;

namespace MaguScrollViewItemDataDriven
{
    /// <summary>
    /// Shows the other games of the league day after a single match: the board of the
    /// "ui_single_anotherResult" prefab (SingleResult) with this week's scores and standings.
    /// </summary>
    public class SingleAnotherResultDriven
    {
        private static SingleAnotherResultDriven pInstance = null;

        public static SingleAnotherResultDriven GetInstance()
        {
            if (pInstance == null)
            {
                pInstance = new SingleAnotherResultDriven();
            }
            return pInstance;
        }

        public void Init()
        {
            SingleResult.GetInstance().Show_ResultReward();
        }
    }
}
