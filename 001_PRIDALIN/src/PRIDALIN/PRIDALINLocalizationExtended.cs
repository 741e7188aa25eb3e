/*
 * Lets any string be translated through the controller's current language.
 */
using UnityEngine;

namespace PRIDALIN {
public static class PRIDALINLocalizationExtended {

    public static string TranslateIfAvailable(this string data) {
        return PRIDALINLocalizationController.Instance.TranslateIfAvailable(data);
    }
}

}
