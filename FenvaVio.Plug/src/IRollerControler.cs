/*
 * Manages IRoller items (pause, resume, list, add, remove) and shows a mini word popup at a Point,
 * with an optional hide callback.
 */
using System.Collections.Generic;
using System.Windows;

namespace FenvaVio.Plug
{
    public interface IRollerControler
    {
        void Pause();
        void Resume();
        List<IRoller> GetAllBaseRollerItem();
        void AddRoller(IRoller roller);
        void RemoveRoller(IRoller roller);
        void ShowMiniDictDialog(string dictName, Point point, CallBackInt hideCallBack = null);
    }
}
