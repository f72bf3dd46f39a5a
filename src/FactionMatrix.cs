/*
 * Holds the reputation between every pair of affiliations in a square int table sized by the
 * Affiliation enum. All entries are zero except a mutual -100 between Humans and Ossimians and
 * between Humans and Warniaks.
 */
using UnityEngine;

public class FactionMatrix  {
    public int[,] reputationMatrix;

    public FactionMatrix() {
        int factions = System.Enum.GetNames(typeof(Mob.Affiliation)).Length;
        reputationMatrix = new int[factions, factions];
        setInitialReputation();
    }

    private void setInitialReputation() {
        reputationMatrix[(int) Mob.Affiliation.Ossimians, (int) Mob.Affiliation.Humans] = -100;
        reputationMatrix[(int) Mob.Affiliation.Humans, (int) Mob.Affiliation.Ossimians] = -100;
        reputationMatrix[(int) Mob.Affiliation.Humans, (int) Mob.Affiliation.Warniaks] = -100;
        reputationMatrix[(int) Mob.Affiliation.Warniaks, (int) Mob.Affiliation.Humans] = -100;
    }

    public bool isHostile(Mob m1, Mob m2) {
        int score = reputationMatrix[(int) m1.af, (int) m2.af];
        // Only a score below -50 counts as hostile, so the default 0 and every self pair are not
        // hostile. Only m1's row is read, so the table may be one-sided.
        if (score < -50) {
            return true;
        } else {
            return false;
        }
    }
}
