using System;
using UnityEngine;
using Tools;

namespace Forest
{
    /// <summary>
    /// 开奖转动
    /// </summary>
    public class State_Rotate : State<SystemControl>
    {

        static State_Rotate Instance;
        /// <summary>
        /// 得到当前的游戏状态类(单例模式)
        /// </summary>
        public static State_Rotate GetInstance()
        {
            if (null == Instance)
            {
                Instance = new State_Rotate();
            }
            return Instance;
        }
        int FirstAnimalPosition;

        int PointerPosition;

        int randomindex;

        T_Client_Result client;

        float t;

        float tt;

        GameType gt = GameType.GS_CHILD_NORMAL;


        public override void Enter(SystemControl entity_Type)
        {
            HNSingleton<Toolkit>.Instance.PrintEnterState(this);
            // A fresh client record per spin; Init stores the spin index in it, so it must be
            // created before Init.
            client = new T_Client_Result();
            client.Init();
            Forest_UIMoveController.Instance.MoveDown();
            Forest_LabelInfoManager.Instance.gameStatus.text = "开始开奖：";
            Forest_GameUIController.Instance.ShowTime(0);
            Init(entity_Type);

            // Both spins run for DuraTime, the rotation time, before the extra second below is
            // added.
            AnimalItemControl.Instance.rotate(FirstAnimalPosition, DuraTime);
            TurnTableControl.Instance.rotate(PointerPosition, DuraTime);

            if (gt == GameType.GS_CHILD_BIG_THREE)
            {
                BigThreeRandomAnimal();
            }

            // One extra second beyond the spin time before the state may advance.
            DuraTime++;

        }
        public override void Execute(SystemControl entity_Type)
        {
            DuraTime -= Time.deltaTime;
            if (DuraTime <= 0 && entity_Type.RotatingIsOver())
            {
                // Bonus effects fire once, on the frame the spin completes, before choosing the
                // next state.
                if (gt == GameType.GS_CHILD_BIG_FOUR)
                {
                    ColorItem item = ColorItemControl.Instance.GetSpecifyColor(PointerPosition);
                    ColorType colorType = item.GetColorType();
                    ChangeParticalColor.Instance.OveredChange(colorType);
                }
                if (gt == GameType.GS_CHILD_BIG_THREE)
                {
                    AnimalItem item = AnimalItemControl.Instance.GetSpecifyAnimal(PointerPosition);
                    Animal animal = (Animal)item.animalType;
                    BigThreeAnimalManager.Instance.AppearOne(animal);
                    BigThreeAnimalManager.Instance.PlayAwrardAni();
                }

                // Winners that appear on stage go through the camera look and move; others go
                // straight to the winner animation.
                if (entity_Type.AppearOnTheStage())
                {
                    State_LookAtAnimal.GetInstance().SetPosition(PointerPosition);
                    State_LookAtAnimal.GetInstance().SetDuraTime(ReceiveData.Instance.LookAtAnimalTime);
                    entity_Type.ChangeState(State_LookAtAnimal.GetInstance());
                }
                else
                {
                    State_ShowAnimation.GetInstance().SetPosition(PointerPosition);
                    State_ShowAnimation.GetInstance().SetDuraTime(ReceiveData.Instance.ShowAinimation);
                    entity_Type.ChangeState(State_ShowAnimation.GetInstance());
                }

            }
            else
            {
                // While spinning, the bonus label shows a random value in 1000 to 29999 every 0.3
                // seconds.
                RandomBonus();
                if (gt == GameType.GS_CHILD_BIG_THREE)
                {
                    BigThreeRandomAnimal();
                }
            }

        }
        public override void Exit(SystemControl entity_Type)
        {
            // Order matters: the result is reported and checked before NextRotate moves the spin
            // index on.
            entity_Type.RecordCurruntAnimalOrder();

            entity_Type.ReportResult(PointerPosition);

            SendCheckData(entity_Type);

            entity_Type.NextRotate();
        }

        /// <summary>
        ///初始化数据
        /// </summary>
        public void Init(SystemControl entity_Type)
        {


            RotateResult result = entity_Type.GetRotateResult();

            if (result == null)
            {
                HNLogger.ErrorInfo("RotateResult is null", "State_Rotate", "Init");
                return;
            }
            this.gt = entity_Type.GetGameType();
            int CurruntResultIndex = entity_Type.GetCurruntRotate();
            HNLogger.Log("当前局数:" + CurruntResultIndex, "State_Rotate", "Init");
            byte firstPosition = result.byStopRunAinamalNum[CurruntResultIndex];
            byte pointPosition = result.byFinger[CurruntResultIndex];
            this.FirstAnimalPosition = HNSingleton<Toolkit>.Instance.ByteToInt(firstPosition);
            this.PointerPosition = HNSingleton<Toolkit>.Instance.ByteToInt(pointPosition);
            this.randomindex = 0;
            // The byte cast keeps only the low eight bits of the index.
            client.Index = (byte)CurruntResultIndex;
        }



        public void RandomBonus()
        {
            tt += Time.deltaTime;
            if (tt >= 0.3f)
            {
                int result = UnityEngine.Random.Range(1000, 30000);
                Forest_GameUIController.Instance.SetBonus(result);
                tt = 0;
            }
        }

        public void BigThreeRandomAnimal()
        {

            if (Checktime())
            {
                randomindex++;
                // Cycles through animal values 1 to 4 every 0.1 seconds; a remainder of 0 shows
                // nothing on that tick.
                int i = randomindex % 5;
                if (i == 0)
                {
                    return;
                }
                else
                {
                    byte b = (byte)i;
                    Animal animal = (Animal)b;
                    BigThreeAnimalManager.Instance.AppearOne(animal);
                }
            }

        }
        private bool Checktime()
        {
            t += Time.deltaTime;
            if (t >= 0.1f)
            {
                t = 0;
                return true;
            }
            return false;
        }

        private void SendCheckData(SystemControl entity_Type)
        {
            client.SetAnimalOrder(ReceiveData.Instance.CurruntAnimalOrder);
            client.SetColorOrder(ReceiveData.Instance.ColorOrder);
            // Pointer position is sent as one byte, so values above 255 wrap.
            client.FingerPosition = (byte)this.PointerPosition;
            AnimalItem item = AnimalItemControl.Instance.GetSpecifyAnimal(this.PointerPosition);
            ColorItem color = ColorItemControl.Instance.GetSpecifyColor(this.PointerPosition);
            client.AnimalType = item.animalType;
            client.ColorType = color.colortype;
            HNSingleton<Toolkit>.Instance.Print(this.client);
        }

    }
}
