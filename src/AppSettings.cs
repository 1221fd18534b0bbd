/*
 * Holds the program's user-editable settings as plain get/set properties. The constructor gives
 * each property a starting value: empty username and password, saving not limited to entries with
 * a phone, and every interval pair set from 1 to 5.
 */
namespace Obsalin
{
    public class AppSettings
    {

        // Propiedad para el formato de teléfono
        public string PhoneFormat { get; set; }

        public string FilterPhoneInitial { get; set; }
    // Propiedad para el nombre de usuario
    public string Username { get; set; }

        // Propiedad para la contraseña
        public string Password { get; set; }

        // Propiedad para guardar solo si tiene teléfono
        public bool IsSaveOnlyHasPhone { get; set; }

        /// <summary>
        /// Each Min/Max pair bounds a range of integers. The constructor keeps Min below Max in
        /// every pair, but the setters do not check that order.
        /// </summary>
        public int IntervalListMin { get; set; }
        public int IntervalListMax { get; set; }
        public int IntervalNextPageMin { get; set; }
        public int IntervalNextPageMax { get; set; }
        public int IntervalDetailMin { get; set; }
        public int IntervalDetailMax { get; set; }
        public string FilterUrls { get; set; }

        public AppSettings() {
            Username = "";
            Password = "";
            // The three string defaults come from Module1.SERT, each called with its own integer
            // argument, not from literals.
            PhoneFormat = global::Module1.SERT("", 934889460);
            FilterPhoneInitial = global::Module1.SERT("ۜ", 10356453);
            IsSaveOnlyHasPhone = false;
            IntervalListMin = 1;
            IntervalListMax = 5;
            IntervalNextPageMin = 1;
            IntervalNextPageMax = 5;
            IntervalDetailMin = 1;
            IntervalDetailMax = 5;
            FilterUrls = global::Module1.SERT("", 1124887233);
        }
    }
}
