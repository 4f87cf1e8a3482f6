using System;

namespace reg_cleaner
{
    /// <summary>
    /// Holds the fixed list of COM class IDs whose registrations the tool deletes.
    /// </summary>
    public class ConstantGuid
    {
        /// <summary>
        /// Each entry is a bare GUID without braces; UnregisterFunction adds the braces to form the
        /// CLSID key name. Entries are processed in array order, and a duplicate or already-removed
        /// entry is harmless because failures are ignored. Changing this array changes which
        /// classes get removed machine-wide.
        /// </summary>
        public static string[] guids = new String[]{
                                                "860B9EFF-AF6D-4952-9E8A-C41635541DAF",
                                                "FE14CDF9-8774-4297-9C0E-7A6219400AC7",
                                                "EDF467F4-DF0A-4e20-95C4-4B7A67283FA7",
                                                "F120A7BA-A978-4b9c-ACCF-8DE503963C1C",
                                                "23C27480-BF16-4c71-AD99-1C622D438ED9",
                                                "93E9A903-A38D-4228-8FE7-609F5D516D82",
                                                "1722756E-9B50-46ef-AA10-8AA1B6B1D3B2",
                                                "A4610171-5FCE-43e5-930A-31902BE0AD16",
                                                "E3373109-65AC-4c65-BDF2-BE9B73B8DFCE",
                                                "1FFA1E1E-7783-434a-BB20-14219E254EFB",
                                                "33034E2E-7387-433e-A5CF-68F788C1F14C",
                                                "79D0AB6C-B1AB-4e5c-A75C-97E072AB66F2",
                                                "AC85E35D-2B91-4106-8AD9-DDF8496F8C08",
                                                "3A64DDBA-5C33-4fbe-88CB-3E3322D58EBB",
                                                "DE30AC0F-968A-442f-B749-C931904C995D"
                                            };
    }
}
