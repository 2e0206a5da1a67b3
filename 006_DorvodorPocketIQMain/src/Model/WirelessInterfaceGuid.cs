/*
 * Holds three static GUIDs, one for each named wireless interface, as public mutable fields shared
 * by all callers.
 */
using System;

namespace Dorvodor.PocketIQ.Main.Model
{
    class WirelessInterfaceGuid
    {
        public static Guid ProlinkUltra = new Guid("{1675232f-7a7a-6b9c-3ed9-79a9dbd7bc6d}");
        public static Guid PocketIq2_WiFi_AR6K_SD = new Guid("{b8d5068f-512b-eb41-77a4-c7888fce2423}");
        public static Guid PocketIq2_Wifi_QCA9377_SD = new Guid("{48dd5d68-bd3b-b642-2612-f91ddad002c2}");
    }
}
