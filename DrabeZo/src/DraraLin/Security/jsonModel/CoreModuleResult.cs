/*
 * Carries one string Data value; the empty constructor allows creation before Data is set.
 */
using System;

namespace DraraLin.Security.jsonModel
{
    [Serializable]
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class CoreModuleResult
    {
        public string Data { get; set; }
        public CoreModuleResult()
        {

        }
    }

}
