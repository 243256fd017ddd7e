/*
 * Estimates the temperature reached when two ingredient groups are mixed, and also solves the
 * reverse problem: which group-2 temperature gives a typed result. The constructor totals each
 * group's mass and wraps each Recipe in an IceCreamRecipe, which supplies the specific heat and,
 * for group 1 only, the fat fraction. Calculate runs on load and whenever T1, T2, melting point or
 * latent heat is validated, and it writes the result box. Editing the result box calls Temperature
 * instead, which writes T2. oldTemp2 holds the last result text the form wrote.
 */
using System.Globalization;

namespace IceCreamCalculator;

public partial class MixTemperatureForm : Form
{
    private List<Ingredient> ingredientGroup1;
    private List<Ingredient> ingredientGroup2;

    private double totalMassGroup1;
    private double totalMassGroup2;

    private IceCreamRecipe group1Recipe;
    private IceCreamRecipe group2Recipe;
    /// <summary>
    /// Last text written to m_Result; m_Result_Leave compares against it to tell a user edit from
    /// the form's own output.
    /// </summary>
    string oldTemp2 = string.Empty;

    public MixTemperatureForm(List<Ingredient> i1, List<Ingredient> i2)
    {
        InitializeComponent();

        // The defaults pass through ICEAPI.CtoF, the same call used on every shown result, and
        // Calculate reads these boxes back through ICEAPI.FtoC.
        m_T1.Text = ICEAPI.CtoF(21).ToString(CultureInfo.InvariantCulture);
        m_T2.Text = ICEAPI.CtoF(60).ToString(CultureInfo.InvariantCulture);
        m_MeltInfo.Text = string.Empty;

        ingredientGroup1 = i1;
        ingredientGroup2 = i2;

        Recipe r1 = new Recipe();
        r1.Ingredients = i1;
        r1.Calc();

        totalMassGroup1 = r1.Weight();

        Recipe r2 = new Recipe();
        r2.Ingredients = i2;
        r2.Calc();
        totalMassGroup2 = r2.Weight();

        group1Recipe = new IceCreamRecipe(r1);
        group2Recipe = new IceCreamRecipe(r2);

        // Melting point and latent heat are used as typed, without FtoC, so this unit stays °C
        // while the three temperature labels follow ICCForm.Celsius.
        m_MeltingPointUnit.Text = "°C";

        if (ICCForm.Celsius)
        {
            m_T1Label.Text = "°C";
            m_T2Label.Text = "°C";
            m_TemperatureLabel.Text = "°C";
        }
        else
        {
            m_T1Label.Text = "°F";
            m_T2Label.Text = "°F";
            m_TemperatureLabel.Text = "°F";
        }
    }

    public static void Apply(List<Ingredient> i1, List<Ingredient> i2)
    {
        using var w = new MixTemperatureForm(i1, i2);
        w.ShowDialog();
    }

    private void MixTemperatureForm_Load(object sender, EventArgs e)
    {
        Calculate();
    }

    /// <summary>
    /// Works in °C. If neither group reaches the melting point, group 1 has no fat, or group 1 is
    /// already at or above the melting point, the result is a weighted mean of the heat capacities.
    /// Otherwise group 2's heat above the melting point first warms group 1 to that point, then
    /// melts fat, and any surplus or shortfall moves the mix off the melting point.
    /// </summary>
    private void Calculate()
    {
        var temp1 = ICEAPI.FtoC(ICEAPI.GetWeight(m_T1.Text));
        var temp2 = ICEAPI.FtoC(ICEAPI.GetWeight(m_T2.Text));
        double specificHeatGroup1 = group1Recipe.CalculateSpecificHeatCapacity();
        double specificHeatGroup2 = group2Recipe.CalculateSpecificHeatCapacity();

        double totalMass1 = totalMassGroup1;
        double totalMass2 = totalMassGroup2;
        double oilPercentage = group1Recipe.CocoaFatFraction;
        var meltingPointC = ICEAPI.GetWeight(this.mm_MeltingPoint.Text);
        var latentHeatC = ICEAPI.GetWeight(this.m_LatentHeat.Text);

        // With the first branch below excluded, this being true means temp2 is at or above the
        // melting point.
        bool cocoBoolean = oilPercentage > 0 && temp1 < meltingPointC;

        double extraEnergyJ = 0.0;
        double requiredMeltingEnergyJ = 0.0;

        if (temp1 < meltingPointC && temp2 < meltingPointC)
        {
            double energyGroup1 = specificHeatGroup1 * totalMass1 * temp1;
            double energyGroup2 = specificHeatGroup2 * totalMass2 * temp2;

            double heatCapacityGroup1 = specificHeatGroup1 * totalMass1;
            double heatCapacityGroup2 = specificHeatGroup2 * totalMass2;


            double equilibriumTemperature = (energyGroup1 + energyGroup2) / (heatCapacityGroup1 + heatCapacityGroup2);

            m_Result.Text =
                ICEAPI.CtoF(equilibriumTemperature).ToString(CultureInfo.InvariantCulture);
            m_MeltInfo.Text = $"Below melting point {meltingPointC}°C";
            oldTemp2 = m_Result.Text;
            return;
        }
        
        var fatContent = oilPercentage  * totalMass1;

        if (cocoBoolean && temp1 < meltingPointC)
        {
            // Energy needed to warm group 1 up to the melting point
            extraEnergyJ = specificHeatGroup1 * totalMass1 * (meltingPointC - temp1);

            // Latent heat required to melt the fat
            requiredMeltingEnergyJ = latentHeatC * fatContent;
        }
        else
        {
            // Example with equal specific heats: 100 g at 20° and 300 g at 60° give (100·20 +
            // 300·60) / 400 = 50°.
            double energyBoth = specificHeatGroup1 * totalMass1 * temp1 + specificHeatGroup2 * totalMass2 * temp2;
            double heatCapacityBoth = specificHeatGroup1 * totalMass1 + specificHeatGroup2 * totalMass2;
            double equilibriumTemperature = energyBoth / heatCapacityBoth;

            m_Result.Text =
                ICEAPI.CtoF(equilibriumTemperature).ToString(CultureInfo.InvariantCulture);
            m_MeltInfo.Text = string.Empty;
            oldTemp2 = m_Result.Text;
            return;
        }

        // Energy group 2 gives off while cooling down to the melting point
        double energyAvailable = specificHeatGroup2 * totalMass2 * (temp2 - meltingPointC);
        // Example with both specific heats 3, 100 g at 20°C holding 10 g fat, 300 g at 60°C,
        // melting point 34 and latent heat 134: available 23400 J, warming 4200 J, leaving 19200
        // J, more than the 1340 J needed for melting.
        double energyAfterWarming = energyAvailable - extraEnergyJ;

        if (energyAfterWarming >= requiredMeltingEnergyJ)
        {
            // All fat melts, the rest warms the whole mix above the melting point
            double remainingEnergy = energyAfterWarming - requiredMeltingEnergyJ;
            double heatCapacityBoth = specificHeatGroup1 * totalMass1 + specificHeatGroup2 * totalMass2;
            // Continuing the example, (19200 − 1340) / 1200 = 14.88, giving 48.88°C instead of the
            // fat-free 50°C.
            double finalTemp = meltingPointC + remainingEnergy / heatCapacityBoth;

            m_Result.Text = ICEAPI.CtoF(finalTemp).ToString(CultureInfo.InvariantCulture);
            m_MeltInfo.Text = string.Empty;
        }
        else
        {
            // Only part of the fat melts
            double meltedFat = energyAfterWarming > 0 ? energyAfterWarming / latentHeatC : 0.0;
            meltedFat = Math.Min(Math.Max(meltedFat, 0.0), fatContent);

            double usedEnergy = extraEnergyJ + meltedFat * latentHeatC;
            // If some fat melts, all of energyAfterWarming is spent, leftEnergy is 0 and the mix
            // sits at the melting point. If group 2 cannot even warm group 1 that far, leftEnergy
            // is negative and the result falls below the melting point.
            double leftEnergy = energyAvailable - usedEnergy;
            double heatCapacityBoth = specificHeatGroup1 * totalMass1 + specificHeatGroup2 * totalMass2;

            double finalTemp = meltingPointC;
            if (leftEnergy != 0)
            {
                finalTemp += leftEnergy / heatCapacityBoth;
            }

            m_Result.Text = ICEAPI.CtoF(finalTemp).ToString(CultureInfo.InvariantCulture);

            // Example: 670 J left after warming melts 5 of 10 g, so the note shows both amounts; a
            // gap under 0.01 g clears the note.
            if (Math.Abs(meltedFat - fatContent) < 0.01)
            {
                m_MeltInfo.Text = string.Empty;
            }
            else
            {
                m_MeltInfo.Text = $"{meltedFat} of {fatContent} fat melted";
            }
        }

        oldTemp2 = m_Result.Text;
    }

    /// <summary>
    /// The inverse of Calculate, in °C: returns the group-2 temperature meant to give
    /// desiredFinalTempC, and reports through the out values whether the fat fully melts and how
    /// much melts.
    /// </summary>
    public double CalculateRequiredTempForGroup2(
        double m1, double cp1, double t1,
        double m2, double cp2,
        double desiredFinalTempC,
        double cocoaFatFraction, double meltingPoint, double latentHeat,
        out bool fullyMelted, out double meltedMass, out double actualFinalTempC)
    {
        meltedMass = 0;
        fullyMelted = true;
        actualFinalTempC = desiredFinalTempC;

        double sample1Fat = cocoaFatFraction * m1;

        // Does melting occur?
        if (cocoaFatFraction > 0.0 && t1 < meltingPoint && desiredFinalTempC >= meltingPoint)
        {
            // Energy to bring cocoa fat to melting point
            double coolToMelt = (t1 < meltingPoint)
                ? (cp1 * m1 * (meltingPoint - t1))
                : 0.0;

            // Energy to melt the fat
            double energyToMelt = latentHeat * sample1Fat;

            // Energy to raise remaining cocoa butter from melting to desired temperature
            double warmCocoaButter = cp1 * m1 * (desiredFinalTempC - meltingPoint);

            // Total energy removed from the mixture
            double totalEnergyRemoved = coolToMelt + energyToMelt + warmCocoaButter;

            // Warmer is required to provide exactly this energy
            double warmerTemp = desiredFinalTempC + (totalEnergyRemoved / (m2 * cp2));

            // Check if groups warmer temperature can melt fully
            if (warmerTemp >= meltingPoint)
            {
                // Example with group 1 heat capacity 300 at 20°C and 10 g fat, latent heat 134,
                // melting point 34, group 2 heat capacity 900 and target 50: 4200 + 1340 + 4800 =
                // 10340 J, so the result is 50 + 10340/900 = 61.49°C.
                fullyMelted = true;
                meltedMass = sample1Fat;
                actualFinalTempC = desiredFinalTempC;
                return warmerTemp; // Success! Warmer can indeed melt fully
            }
            else
            {
                fullyMelted = false;

                // Partial melting occurs; calculate how much melted
                double availableEnergy = (cp2 * m2 * (meltingPoint - desiredFinalTempC)) - coolToMelt;

                // With no energy left after the warm-up, nothing melts and actualFinalTempC is a
                // weighted mean that takes group 2 at the target temperature.
                if (availableEnergy <= 0)
                {
                    meltedMass = 0;
                    actualFinalTempC =
                        ((cp1 * m1 * t1) + (cp2 * m2 * desiredFinalTempC)) / (cp1 * m1 + cp2 * m2);
                    return desiredFinalTempC; // No melting, temperature just equilibrates
                }

                meltedMass = availableEnergy / latentHeat;
                meltedMass = Math.Min(Math.Max(meltedMass, 0), sample1Fat);

// Calculate actual final temperature
                actualFinalTempC = meltingPoint;
                return meltingPoint; // Warmer stays at melting temperature
            }
        }
        else
        {
            // No melting involved; simple heat transfer
            double mixtureTemp = (desiredFinalTempC * (cp1 * m1 + cp2 * m2) - cp1 * m1 * t1) / (cp2 * m2);
            // Solves C1·t1 + C2·T2 = (C1 + C2)·target for T2; with C1 = 300 at 20, C2 = 900 and
            // target 50, this gives (60000 − 6000) / 900 = 60°C.
            actualFinalTempC = desiredFinalTempC;
            fullyMelted = true;
            meltedMass = 0;
            return mixtureTemp;
        }
    }

    private void Recalculate1(object sender, EventArgs e)
    {
        Calculate();
    }

    private void Recalculate2(object sender, EventArgs e)
    {
        Calculate();
    }

    /// <summary>
    /// Values within 0.01 of oldTemp2 count as unchanged, so tabbing past a computed result
    /// triggers no back-solve.
    /// </summary>
    private void m_Result_Leave(object sender, EventArgs e)
    {
        var v = ICEAPI.GetWeight(this.m_Result.Text);
        var ov = ICEAPI.GetWeight(oldTemp2);
        if (Math.Abs(v - ov) < 0.01)
            return;

        // If the fat would not fully melt, Temperature reruns Calculate, which overwrites this box
        // from the unchanged T2.
        Temperature();
        this.m_Result.Text =
            ICEAPI.GetWeight(this.m_Result.Text).ToString(CultureInfo.InvariantCulture);
        oldTemp2 = m_Result.Text;
    }

    private void Recalculate3(object sender, EventArgs e)
    {
        Calculate();
    }

    private void Recalculate4(object sender, EventArgs e)
    {
        Calculate();
    }
    
    /// <summary>
    /// Only a fully melted or melt-free solution is written to T2; otherwise Calculate restores a
    /// result consistent with the current T2.
    /// </summary>
    void Temperature()
    {
        var temp1 = ICEAPI.GetWeight(this.m_T1.Text);

        var finalTemp = ICEAPI.GetWeight(this.m_Result.Text);

        temp1 = ICEAPI.FtoC(temp1);
        finalTemp = ICEAPI.FtoC(finalTemp);

        double specificHeatGroup1 = group1Recipe.CalculateSpecificHeatCapacity();
        double specificHeatGroup2 = group2Recipe.CalculateSpecificHeatCapacity();

        var meltingPointC = ICEAPI.GetWeight(this.mm_MeltingPoint.Text);
        var latentHeatC = ICEAPI.GetWeight(this.m_LatentHeat.Text);
        bool fullyMelted;
        double meltedMass;
        double actualFinalTemp;
        var temp2 = 0.0;
        temp2 = CalculateRequiredTempForGroup2(
            totalMassGroup1, specificHeatGroup1, temp1,
            totalMassGroup2, specificHeatGroup2, finalTemp,
            group1Recipe.CocoaFatFraction, meltingPointC, latentHeatC,
            out fullyMelted, out meltedMass, out actualFinalTemp
        );

        if (fullyMelted)
        {
            m_T2.Text = ICEAPI.CtoF(temp2).ToString(CultureInfo.InvariantCulture);
            m_MeltInfo.Text = string.Empty;
        }
        else
            Calculate();
    }
}
