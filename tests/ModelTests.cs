using Assets.scripts.model;
using Xunit;

namespace Tests
{
    public class ModelTests
    {
        [Fact]
        public void setMyDataTurnsLevelsAndRunestonesIntoStats()
        {
            Game.fresh();
            GamePorxy p = GamePorxy.getInstance();
            p.initEquipData();
            p.initSkillData();
            p.heroVO.huoLv = 2;
            p.heroVO.equipFS[0] = 2;
            p.heroVO.equipFS[1] = 2;
            p.heroVO.equipFS[2] = 1;
            p.setMyData();
            Assert.Equal(1, p.heroVO.skillArr[1]);
            Assert.True(p.heroVO.isFire);
            Assert.Equal(1, p.heroVO.fireHurt);
            Assert.Equal(30, p.heroVO.at);
            Assert.Equal(40, p.heroVO.maxHp);
            Assert.Equal(new[] { 1, 2, 0, 0, 0 }, new[] { p.heroVO.saveSkillArr[0], p.heroVO.saveSkillArr[1], p.heroVO.saveSkillArr[2], p.heroVO.saveSkillArr[3], p.heroVO.saveSkillArr[4] });
            Assert.Equal(2, UnityEngine.PlayerPrefs.GetInt("id_0_skill2"));
        }
    }
}
