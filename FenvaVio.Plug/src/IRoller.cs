/*
 * Contract for items that IRollerControler adds, removes and lists, each exposing Move and an end
 * check.
 */
using System.Windows;

namespace FenvaVio.Plug
{
    public interface IRoller
    {
        
        void Move();
        bool IsRollEnd();
    }
}
