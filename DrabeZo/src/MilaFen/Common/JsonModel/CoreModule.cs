/*
 * Carries one Date value; the empty constructor allows creation before Date is set.
 */
using System;

namespace MilaFen.Common.JsonModel
{
    [Serializable]
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class CoreModule
    {
        public DateTime Date { get; set; }
        public CoreModule()
        {

        }
    }

}
