using Talretec.Controls;

namespace Hwp.Actor
{
    internal class HwpActorExcutable
    {
        /// <summary>
        /// Previous-type commands for the listed cursor action ids are not real executions. Every
        /// other case is.
        /// </summary>
        static public bool IsRealExcutive(RunEventArgs args, int actionId)
        {
            // cursor action 을 execute 로 보내면서 이를 구분하기 위한 루틴
            // 툴바 등록버튼과 execute 를 확실하게 구분하기 위하여 
            // 런타임타입으로 검사하는 루틴을 추가하였음.
            // Double click / key down 에 의한 커서 위치 변경 action 은 execution 으로 넘어간다.
            // commandtype 은 상황에 따라서 결정되어지기 때문에 이게 수정되면 제대로 체크가 되지 않음.
            if (CommandTypeUtil.IsPrevious(args.CommandType))
            {
                switch (actionId)
                {
                    case 0xb192:
                    case 0xb194:
                    case 0xb195:
                    case 0xb197:
                    case 0xb1f6:
                    case 0xb272:
                        return false;
                }
                return true;
            }
            return true;
        }
    }
}
