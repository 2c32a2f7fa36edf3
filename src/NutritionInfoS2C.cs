/*
 * Nutrition reply with three floats; ToNutritionUIParams copies them unchanged into a new
 * NutritionUI.UIParams.
 */
using UnityEngine;

public class NutritionInfoS2C
{
    public float count;
    public float progress;
    public float ad_max_progress;

    public NutritionUI.UIParams ToNutritionUIParams()
    {
        return new NutritionUI.UIParams
        {
            count = this.count,
            progress = this.progress,
            ad_max_progress = this.ad_max_progress
        };
    }
}
