-- The WebAdmin database's sessions, recorded by iWinAllied.aspx; safe to load again.
CREATE TABLE IF NOT EXISTS WADietSession
(
    UserId varchar(50),
    SessionId varchar(100),
    GroupId varchar(50),
    CreatedOn timestamp NOT NULL DEFAULT now()
);

CREATE OR REPLACE PROCEDURE stp_WAInsertDietSession(p_UserId varchar, p_SessionId varchar, p_GroupId varchar)
LANGUAGE sql
AS $$
    INSERT INTO WADietSession (UserId, SessionId, GroupId) VALUES (p_UserId, p_SessionId, p_GroupId);
$$;
